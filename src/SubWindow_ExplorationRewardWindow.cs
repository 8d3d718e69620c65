using System;
using System.Collections;
using ProtoDefine;
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;


public partial class SubWindow_ExplorationRewardWindow : SubWindow
{
    public RewardExplorationTeam RewardActorTeam;
    public RewardListUI RewardListUi;
    public GameObject EffectObj;

    public Animator RewardAnimator;

    public LocalizeString[] TitleLocalizeString;
    
    protected override SubWindowType GetWindowType() { return SubWindowType.explorationReward; }
    
    protected override WindowType GetParentType() { return WindowType.explorationPreparelist; }
    
    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        // The clear data is collected before the waits, the same way as in the expedition reward
        // window, and passed on when the result window opens.
        BattleStage battleStage = StageHandle.GetBattleStage(_eventData: null);
        List<ClearMissionData> clearMissionDataList = new List<ClearMissionData>();
        for (int startIndex = 0; startIndex < ExplorationDataMgr.GetStartList().Count; startIndex++)
        {
            List<ProtoDefine.GameProtocol.DefMissionComplete> missionCompleteDataList = new List<ProtoDefine.GameProtocol.DefMissionComplete>();
            for (int searchIndex = 0; searchIndex < battleStage.TotalSearchCount; searchIndex++)
            {
                int searchCount = ExplorationDataMgr.GetMissionList(startIndex).FindIndex(m => m.missionId == battleStage.GetSearchScriptID(searchIndex));
                if (0 <= searchCount)
                {
                    ExplorationData explorationData = ExplorationDataMgr.GetMissionList(startIndex)[searchCount];
                    missionCompleteDataList.Add(new ProtoDefine.GameProtocol.DefMissionComplete()
                    {
                        empty = explorationData.isEmpty,
                        fuelCharge = explorationData.fuelCharge,
                        killCount = explorationData.killMonsterCount,
                        missionId = explorationData.missionId
                    });
                }
                else
                {
                    missionCompleteDataList.Add(new ProtoDefine.GameProtocol.DefMissionComplete()
                    {
                        empty = true,
                        fuelCharge = 0,
                        killCount = 0,
                        missionId = battleStage.GetSearchScriptID(searchIndex)
                    });
                }
            }

            clearMissionDataList.Add(new ClearMissionData()
            {
                missionCompleteList = missionCompleteDataList,
                teamScript = battleStage.GetBattleTeam(Convert.ToByte(Convert.ToByte(startIndex) + 6)).ActorTeam
            });
        }

        SetResultTitle(true);

        // The 0.5 second pause comes before the slot load and the open animation.
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(GetRewardSlotLoad());

        LoadAnimationRewardOpen(true);

        // Waits 0.2 seconds after the trigger because the animator does not switch state straight
        // away; without it the wait below could read the old state.
        yield return new WaitForSeconds(0.2f); //애님 실행 후 바로 적용안되는 현상

        var animationInfo = RewardAnimator.GetCurrentAnimatorClipInfo(0);

        // normalizedTime reaches 1 when one pass of the current state ends. A state that never
        // finishes would keep this loop running.
        while (animationInfo != null && RewardAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }

        UIMgr.OpenWindow<SubWindow_ExplorationResult>().SetRewardClearInfo(clearMissionDataList);
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    /// <summary>
    /// Handles only the first summon-rune reward in the list and removes it even when it held no
    /// rune data; later rune rewards stay in the list for another call.
    /// </summary>
    private IEnumerator OnProcess_RuneRewardEquip(List<BattleRewardInfo> _reward_list)
    {
        int nCount = _reward_list.Count;
        for (int i = 0; i < nCount; ++i)
        {
            if (_reward_list[i].rewardType == GDS_RewardType.REWARD_SUMMON_RUNE)
            {
                GDS_ClientDefine.GDS_Rune rune_data = _reward_list[i].GetRuneReward();
                if (rune_data != null)
                {
                    yield return new WaitForSeconds(0.3f);

                    SetRuneData(rune_data);
                    yield return new WaitForSeconds(0.7f);
                }

                // The loop stops right after the removal, so the shifted indices are never
                // visited.
                _reward_list.RemoveAt(i);
                break;
            }
        }
    }
    

    private void LoadAnimationRewardOpen(bool isOk)
    {
        if(null != RewardAnimator){
            string key = isOk ? "Success" : "Fail";
            RewardAnimator.SetTrigger(key);
        }
    }

    /// <summary>
    /// Only the first title is shown, and only on success; a failure hides all titles.
    /// </summary>
    private void SetResultTitle(bool isOk)
    {
        for (int i = 0, n = TitleLocalizeString.Length; i < n; ++i)
        {
            TitleLocalizeString[i].gameObject.SetActive(isOk && i == 0);
        }
    }

    /// <summary>
    /// Added on enable and removed on disable so each enabled period has exactly one subscription.
    /// </summary>
    void OnEnable()
    {
        UIMgr.eventClosedSubWindow += OnClosedSubWindow;
    }
    
    void OnDisable()
    {
        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
    }
}
