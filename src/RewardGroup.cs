/*
 * A fixed list of reward slots. Each Add method fills the slot at the given index with one kind of
 * reward through RewardItem and makes that slot visible. ClearReward empties and hides every slot,
 * and IsFixedRuneSlot inspects the first visible rune slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardGroup : MonoBehaviour
{
    public List<RewardItem> rewardList;

    public void AddRewardActor(int _index, int _actor_id, int _actor_count = 0)
    {
        // Indexes at or past Count are dropped silently; for example, index 5 with 5 slots does
        // nothing. The index is expected to be 0 or more.
        if (_index < rewardList.Count)
        {
            rewardList[_index].SetRewardActor(_actor_id, _actor_count);
            UIMgr.SetActive(rewardList[_index].gameObject, true);
        }
    }

    public void AddRewardActor(int _index, ActorData _actor_data)
    {
        if (_index < rewardList.Count)
        {
            rewardList[_index].SetRewardActor(_actor_data);
            UIMgr.SetActive(rewardList[_index].gameObject, true);
        }
    }

    public void AddRewardRune(int _index, int _item_id, RuneAbilityInfo _abil_info = null)
    {
        if (_index < rewardList.Count)
        {
            // Runes and accessories added here always pass a reward count of 0.
            rewardList[_index].SetRewardRune(_item_id, _abil_info,0);
            UIMgr.SetActive(rewardList[_index].gameObject, true);
        }
    }

    public void AddRewardAccessory(int _index, int _item_id, AccessoryAbilityInfo _abil_info = null)
    {
        if (_index < rewardList.Count)
        {
            rewardList[_index].SetRewardAccessory(_item_id, _abil_info, 0);
            UIMgr.SetActive(rewardList[_index].gameObject, true);
        }
    }

    /// <summary>
    /// Shows a rune by id without abilities, through RewardItem's random rune view.
    /// </summary>
    public void AddRewardRandomRune(int _index, int _item_id)
    {
        if (_index < rewardList.Count)
        {
            rewardList[_index].SetRewardRandomRune(_item_id);
            UIMgr.SetActive(rewardList[_index].gameObject, true);
        }
    }

    public void AddRewardRune(int _index, RuneData _rune_data)
    {
        if (_index < rewardList.Count)
        {
            rewardList[_index].SetRewardRune(_rune_data);
            UIMgr.SetActive(rewardList[_index].gameObject, true);
        }
    }

    public void AddRewardAccessory(int _index, AccessoryData _accessory_data)
    {
        if (_index < rewardList.Count)
        {
            rewardList[_index].SetRewardAccessory(_accessory_data);
            UIMgr.SetActive(rewardList[_index].gameObject, true);
        }
    }

    public void AddRewardItem(int _index, int _item_id, int _item_count, bool _is_count = false)
    {
        if (_index < rewardList.Count)
        {
            // _is_count is passed unchanged to the item slot.
            rewardList[_index].SetRewardItem(_item_id, _item_count, _is_count);
            UIMgr.SetActive(rewardList[_index].gameObject, true);
        }
    }

    public void AddRewardDefault(int _index, GDE_RewardType rewardType, int _item_count)
    {
        if (_index < rewardList.Count)
        {
            // Default rewards show only a reward type image with a value.
            rewardList[_index].SetRewardImage(rewardType, _item_count);
            UIMgr.SetActive(rewardList[_index].gameObject, true);
        }
    }

    public bool IsFixedRuneSlot()
    {
        if (null != rewardList && 0 < rewardList.Count)
        {
            // Returns at the first entry whose rune slot is active. The result is true only when
            // that slot's packageID is positive, and false when no rune slot is active.
            for (int i = 0, count = rewardList.Count; i < count; ++i)
            {
                var runslot = rewardList[i].runeSlot;

                if (null != runslot && runslot.gameObject.activeSelf)
                    return 0 < runslot.packageID;
            }
        }

        return false;
    }
    
    public void ClearReward()
    {
        // This loop reads rewardList without a null check, unlike IsFixedRuneSlot.
        for (int i = 0, count = rewardList.Count; i < count; ++i)
        {
            rewardList[i].Clear();
            UIMgr.SetActive(rewardList[i].gameObject, false);
        }
    }
}
