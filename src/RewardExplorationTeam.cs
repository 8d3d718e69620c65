/*
 * Shows the members of the current exploration team in a fixed row of actor slots and hides the
 * unused slots after them.
 */
using System.Collections.Generic;
using ProtoDefine;
using UnityEngine;


public partial class RewardExplorationTeam : MonoBehaviour
{
    public List<ActorSlotUI> actorSlotList;
    public List<ExpBarUI> actorExpList;

    public void Init()
    {
        InitActorData();
    }

    void UpdateSlotDeactive(int _slot_Index)
    {
        // With zero members nothing is hidden, so every slot keeps its earlier visibility.
        if (0 < _slot_Index)
        {
            int nCount = actorSlotList.Count;
            for (int i = _slot_Index; i < nCount; ++i)
            {
                actorSlotList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The members of the exploration team in the slots; the slots past them are hidden.
    /// </summary>
    void InitActorData()
    {
        BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, BattleTeamMgr.Instance.currentTeamIndex);
        int count = 0;
        if (null != team && null != team.actorArray)
        {
            // Null entries are skipped, so members are packed from slot 0, and the loop stops when
            // the slots run out; e.g. members at array positions 0 and 2 fill slots 0 and 1, and
            // slots from 2 on are hidden.
            for (int i = 0; i < team.actorArray.Length && count < actorSlotList.Count; ++i)
            {
                ActorData actor = team.actorArray[i];
                if (null == actor)
                    continue;

                actorSlotList[count].gameObject.SetActive(true);
                actorSlotList[count].SetActorName(actor.actorName);
                ++count;
            }
        }

        UpdateSlotDeactive(count);
    }
}
