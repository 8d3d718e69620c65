/*
 * Shows the result of one finished exploration. On opening it waits for pending network requests,
 * shows the success title, fills the reward slots from ExploreTeamDataMgr and the team slots, then
 * fires the animator's Success trigger and waits for that animation to finish. Rune rewards can be
 * shown with an effect object. While this window is enabled, the effect is turned off whenever
 * UIMgr reports that a sub-window has closed.
 */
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
        // 완료 응답을 받기 전에는 결과를 모른다
        while (NetworkMgr.GetInstance().isRequestingStatus())
            yield return null;

        // Always called with true here, so only the first title is shown.
        SetResultTitle(true);

        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(GetRewardSlotLoad());

        LoadAnimationRewardOpen(true);

        yield return new WaitForSeconds(0.2f); //애님 실행 후 바로 적용안되는 현상

        // Waits until the current state has played through once; normalizedTime reaches 1 at the
        // end of its first loop.
        var animationInfo = RewardAnimator.GetCurrentAnimatorClipInfo(0);

        while (animationInfo != null && RewardAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    private IEnumerator OnProcess_RuneRewardEquip(List<BattleRewardInfo> _reward_list)
    {
        // Handles only the first rune reward in the list. When that rune's sheet data exists, it
        // is shown between delays of 0.3 and 0.7 seconds; the reward is then removed from the
        // caller's list and the loop stops.
        int nCount = _reward_list.Count;
        for (int i = 0; i < nCount; ++i)
        {
            if (_reward_list[i].rewardType == GDE_RewardType.Rune)
            {
                GDS_ClientDefine.GDS_Rune rune_data = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_reward_list[i].value);
                if (rune_data != null)
                {
                    yield return new WaitForSeconds(0.3f);

                    SetRuneData(rune_data);
                    yield return new WaitForSeconds(0.7f);
                }

                // Removed even when no sheet data is found, so each run takes one rune out of the
                // caller's list.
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

    private void SetResultTitle(bool isOk)
    {
        for (int i = 0, n = TitleLocalizeString.Length; i < n; ++i)
        {
            // With isOk true only entry 0 is shown; with false every entry is hidden.
            TitleLocalizeString[i].gameObject.SetActive(isOk && i == 0);
        }
    }

    void OnEnable()
    {
        UIMgr.eventClosedSubWindow += OnClosedSubWindow;
    }
    
    void OnDisable()
    {
        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
    }

    /// <summary>
    /// 끝난 탐험의 보상 슬롯과 간 영웅들.
    /// </summary>
    private IEnumerator GetRewardSlotLoad()
    {
        if (null != RewardListUi)
        {
            RewardListUi.Clear();
            List<ExploreRewardInfo> infos = ExploreTeamDataMgr.Instance.rewardInfoList;
            // Stops at the shorter of the results and the slots; e.g. 8 results and 6 slots fill
            // slots 0 to 5.
            for (int i = 0; null != RewardListUi.RewardslotGroup && i < infos.Count && i < RewardListUi.RewardslotGroup.rewardList.Count; ++i)
                Helper_Item.SetReward(RewardListUi.RewardslotGroup, i, (GDE_RewardType)infos[i].reward.type, infos[i].reward.value, (int)infos[i].reward.param, true);
        }

        if (null != RewardActorTeam)
            RewardActorTeam.Init();

        yield return null;
    }

    /// <summary>
    /// 룬 보상을 효과와 함께 보인다.
    /// </summary>
    private void SetRuneData(GDS_ClientDefine.GDS_Rune _rune)
    {
        UIMgr.SetActive(EffectObj, true);
        if (null != RewardListUi && null != RewardListUi.RewardslotGroup)
            RewardListUi.RewardslotGroup.AddRewardRune(0, _rune.ID);
    }

    /// <summary>
    /// 이 창 위에 연 창이 닫히면 효과를 끈다.
    /// </summary>
    private void OnClosedSubWindow(SubWindowType _type)
    {
        UIMgr.SetActive(EffectObj, false);
    }
}
