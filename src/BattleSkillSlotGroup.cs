/*
 * Fills a fixed set of slot positions with skill slots for the player actors. Init pairs position
 * i with actor i. It reuses a BattleSkillSlot found under each position or creates one, and
 * records the slots in order so SetActor can rebind one by index. Release clears every slot, ends
 * any special skill and hides the group.
 */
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
        SpecialSkillUIController.Instance.Init();

        if (null != slotPosList && null != _player_list)
        {
            gameObject.SetActive(true);

            int slotCount = slotPosList.Count;
            int playerCount = _player_list.Count;

            // Stops at the shorter of the two lists. For example, 3 positions and 2 actors give 2
            // slots, and the third position is left untouched.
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
        // Indexes follow the order in which Init added the slots, and out-of-range indexes are
        // ignored.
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

    /// <summary>
    /// 자리(slotPos)에 있는 스킬 슬롯(없으면 새로 만든 슬롯)에 영웅을 붙인다.
    /// </summary>
    void AddSkillSlot(RectTransform _slot_pos, Actor _actor)
    {
        if (null == _slot_pos)
            return;

        // Passing true includes inactive children, so a slot hidden by an earlier release is
        // reused rather than duplicated.
        BattleSkillSlot slot = _slot_pos.GetComponentInChildren<BattleSkillSlot>(true);
        if (null == slot)
        {
            GameObject go = new GameObject("BattleSkillSlot");
            go.transform.SetParent(_slot_pos, false);
            slot = go.AddComponent<BattleSkillSlot>();
        }

        slot.gameObject.SetActive(true);
        slot.InitSlot(_actor);
        _skillSlotList.Add(slot);
    }

    void ClearSkillSlot()
    {
        for (int i = 0; i < _skillSlotList.Count; ++i)
        {
            if (null != _skillSlotList[i])
                _skillSlotList[i].Clear();
        }
        _skillSlotList.Clear();
        SpecialSkillUIController.Instance.EndSpecialSkill();
        // Init이 보인 그룹은 풀리면 숨긴다 (동료가 합류하면 다음 그룹이 대신 보인다).
        gameObject.SetActive(false);
    }
}
