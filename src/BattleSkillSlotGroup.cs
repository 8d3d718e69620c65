using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle Scene Script
/// - skill slot group
/// </summary>
public partial class BattleSkillSlotGroup : MonoBehaviour
{
    public List<RectTransform> slotPosList;

    List<BattleSkillSlot> _skillSlotList = new List<BattleSkillSlot>();

    public void Init(List<Actor> _player_list)
    {
        // The special skill controller is reset every time a group is built.
        SpecialSkillUIController.Instance.Init();

        if (null != slotPosList && null != _player_list)
        {
            gameObject.SetActive(true);

            int slotCount = slotPosList.Count;
            int playerCount = _player_list.Count;

            // The slots are filled in order and stop at whichever runs out first, slots or
            // players.
            for(int i = 0; i < slotCount; i++)
            {
                if (i < playerCount)
                {
                    AddSkillSlot(slotPosList[i], _player_list[i]);
                }
                else
                {
                    break;
                }
            }
        }
    }

    public void SetActor(int _index, Actor _actor)
    {
        // Out-of-range indexes are ignored without any message.
        if (_index >= 0 && _index < _skillSlotList.Count)
        {
            BattleSkillSlot skillSlot = _skillSlotList[_index];
            if (null != skillSlot)
            {
                skillSlot.InitSlot(_actor);
            }
        }
    }

    public void Release()
    {
        ClearSkillSlot();
    }
}
