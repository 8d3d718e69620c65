using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public partial class SubWindow_ExpeditionReward : SubWindow
{
    public GameObject slotReward;
    public GameObject reward;
    
    protected override SubWindowType GetWindowType() { return SubWindowType.expeditionReward; }

    protected override WindowType GetParentType() { return WindowType.expeditionResult; }

    protected override void InitWindow()
    {
    }

    /// <summary>
    /// Exactly one of the two reward roots is switched on, chosen by IsRewardSlot; the other keeps
    /// whatever active state the prefab gave it.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        if (IsRewardSlot() == true)
        {
            UIMgr.SetActive(slotReward, true);
        }
        else
        {
            UIMgr.SetActive(reward, true);
        }
        yield return null;
    }

    /// <summary>
    /// Closing builds one ClearMissionData per exploration start point and hands the whole list to
    /// the result window, so the result opens only after this window closes.
    /// </summary>
    protected override IEnumerator OnProcess_Close()
    {
        BattleStage battleStage = StageHandle.GetBattleStage(_eventData: null);
        List<ClearMissionData> clearMissionDataList = new List<ClearMissionData>();
        // The outer index is a start point; each start point gets an entry for every search of the
        // battle stage, in the stage's search order.
        for (int startIndex = 0; startIndex < ExplorationDataMgr.GetStartList().Count; startIndex++)
        {
            List<ProtoDefine.GameProtocol.DefMissionComplete> missionCompleteDataList = new List<ProtoDefine.GameProtocol.DefMissionComplete>();
            for (int searchIndex = 0; searchIndex < battleStage.TotalSearchCount; searchIndex++)
            {
                // FindIndex returns -1 when this start point has no record of the stage's search,
                // which sends it to the placeholder branch below.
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
                    // An unmatched search is still reported, as empty with zero fuel and kills, so
                    // every start point sends the same number of entries.
                    missionCompleteDataList.Add(new ProtoDefine.GameProtocol.DefMissionComplete()
                    {
                        empty = true,
                        fuelCharge = 0,
                        killCount = 0,
                        missionId = battleStage.GetSearchScriptID(searchIndex)
                    });
                }
            }

            // The team is read from battle team startIndex + 6; for example start point 0 maps to
            // team 6 and start point 2 to team 8. Convert.ToByte throws OverflowException if the
            // sum passes 255.
            clearMissionDataList.Add(new ClearMissionData()
            {
                missionCompleteList = missionCompleteDataList,
                teamScript = battleStage.GetBattleTeam(Convert.ToByte(Convert.ToByte(startIndex) + 6)).ActorTeam
            });
        }

        UIMgr.OpenWindow<SubWindow_ExplorationResult>().SetRewardClearInfo(clearMissionDataList);
        yield return null;
    }
}
