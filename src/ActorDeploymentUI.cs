/*
 * Shows a team in one of five hand-built slot layouts, chosen by member count (1 to 5). Init
 * clears the previous layout, picks the list for the new count, activates the panel and each slot,
 * and passes members to slots by position. Clear disables the slots of the layout in use and hides
 * the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorDeploymentUI : MonoBehaviour
{
    public List<ActorSlotUI> firstList;
    public List<ActorSlotUI> secondList;
    public List<ActorSlotUI> thirdList;
    public List<ActorSlotUI> fourthList;
    public List<ActorSlotUI> fifthList;

    /// <summary>
    /// The layout now shown, or null when nothing is shown. Clear acts only when this is set.
    /// </summary>
    List<ActorSlotUI> _usingList = null;

    public void Clear()
    {
        if (null != _usingList)
        {
            int listCount = _usingList.Count;
            for (int i = 0; i < listCount; ++i)
            {
                ActorSlotUI slot = _usingList[i];
                if (null != slot)
                {
                    slot.Clear();
                    slot.gameObject.SetActive(false);
                }
            }

            _usingList = null;
            // The panel is hidden only when a layout was in use, so a Clear on an already-cleared
            // panel leaves its active state alone.
            this.gameObject.SetActive(false);
        }
    }

    List<ActorSlotUI> GetList(int _member_count)
    {
        switch (_member_count)
        {
            case 1: return firstList;
            case 2: return secondList;
            case 3: return thirdList;
            case 4: return fourthList;
            case 5: return fifthList;
        }

        // A count of 0 or more than 5 has no layout, so Init returns and the panel stays as Clear
        // left it.
        return null;
    }


    /// <summary>
    /// Shows the members in the layout made for their number; the panel shows only with a layout.
    /// </summary>
    public void Init(List<BattleActorData> _member_list)
    {
        Clear();

        _usingList = (null != _member_list) ? GetList(_member_list.Count) : null;
        if (null == _usingList)
        {
            return;
        }

        this.gameObject.SetActive(true);

        // Slots are filled by index from _member_list, so the layout for n members must hold at
        // most n slots.
        int listCount = _usingList.Count;
        for (int i = 0; i < listCount; ++i)
        {
            ActorSlotUI slot = _usingList[i];
            if (null != slot)
            {
                slot.gameObject.SetActive(true);
                slot.Init(_member_list[i]);
            }
        }
    }
}
