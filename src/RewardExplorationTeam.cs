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

    /// <summary>
    /// Hides every slot from _slot_Index to the end of the list. An index of zero or less hides
    /// nothing, so at least the first slot is never hidden here.
    /// </summary>
    void UpdateSlotDeactive(int _slot_Index)
    {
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
    /// 마지막으로 끝난 탐험에 간 영웅들. 남는 슬롯은 숨긴다.
    /// </summary>
    void InitActorData()
    {
        List<ulong> serials = ExploreTeamDataMgr.Instance.lastActorList;
        int slot_index = 0;
        for (int i = 0; i < serials.Count && slot_index < actorSlotList.Count; ++i)
        {
            ActorData actor = ActorDataMgr.Instance.GetActorData(serials[i]);
            if (null == actor)
                continue;

            actorSlotList[slot_index].gameObject.SetActive(true);
            actorSlotList[slot_index].Init(actor, false, false, 0f);
            ++slot_index;
        }

        UpdateSlotDeactive(slot_index);
    }
}
