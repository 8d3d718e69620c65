/*
 * Sub-window of the expedition result window. On opening it shows either the treasure-slot reward
 * object or the plain reward object, depending on whether the current stage has a treasure;
 * GetCurStage is static and ExpeditionRewardUI also reads it.
 */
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

    protected override IEnumerator OnProcess_Open()
    {
        // Only the chosen object is switched on; the other one is not switched off here.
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

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    /// <summary>
    /// 지금 원정 전장의 스테이지. 없으면 null.
    /// </summary>
    public static GDS_ClientDefine.GDS_ExpeditionStage GetCurStage()
    {
        BattleHandle_Expedition handle = (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
        List<GDS_ClientDefine.GDS_ExpeditionStage> stageGroup = handle.curExpeditionStageGroup;
        // startBattleFieldID counts from 1 while the list is 0-based; e.g. field 3 reads
        // stageGroup[2], and an ID of 0 or one past the list gives null.
        int index = handle.startBattleFieldID - 1;
        return (null != stageGroup && 0 <= index && index < stageGroup.Count) ? stageGroup[index] : null;
    }

    /// <summary>
    /// 보물(슬롯으로 보이는 보상)이 있는 전장인가.
    /// </summary>
    private bool IsRewardSlot()
    {
        GDS_ClientDefine.GDS_ExpeditionStage stage = GetCurStage();
        return null != stage && GDE_RewardType.None != stage.RewardTreasureType;
    }
}
