/*
 * One reward cell with five alternative views: actor, rune, accessory, item and a plain reward
 * type image. Every setter first hides all five through CloseAllSlot, then sets up and shows only
 * the view its reward kind needs, so at most one view is visible. Clear resets each view's content
 * before hiding them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour
{
    public ActorSlotUI      actorSlot;
    public RuneSlotUI       runeSlot;
    public AccessorySlotUI  accessorySlot;
    public ItemSlotUI       itemSlot;
    public RewardTypeUI     rewardImage;

    public void SetRewardActor(ActorData _actor_data)
    {
        // If actorSlot is not assigned, the cell ends up empty after the views are closed.
        CloseAllSlot();

        if (null != actorSlot)
        {
            actorSlot.Init(_actor_data, false, false, 0f);
            UIMgr.SetActive(actorSlot.gameObject, true);
        }
    }

    /// <summary>
    /// A hero reward known by id: shown as a new level-1 hero of that script.
    /// </summary>
    public void SetRewardActor(int _actor_id, int _actor_count)
    {
        ActorData actor_data = new ActorData();
        // A local ActorData is built from the actor sheet row, with zeros for the other values,
        // and passed to the ActorData overload.
        actor_data.InitData(0, GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_actor_id), 0, 0, 0, 0, false);
        SetRewardActor(actor_data);
    }

    /// <summary>
    /// A rune of fixed abilities (row of the rune fixed ability sheet): its rune with those abilities.
    /// </summary>
    public void SetRewardRuneFixedAbility(int _fixed_ability_id, int _reward_count)
    {
        GDS_ClientDefine.GDS_RuneFixedAbility fixed_ability = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RuneFixedAbility>(_fixed_ability_id);
        // An unknown id leaves the cell empty instead of showing a previous reward.
        if (null == fixed_ability)
        {
            CloseAllSlot();
            return;
        }

        // The rune id, its abilities and the enchant value all come from the same fixed ability
        // row.
        SetRewardRune(fixed_ability.RuneID, Helper_Rune.GetRuneAbilityInfo(fixed_ability.RuneID, fixed_ability, 0f, fixed_ability.Enchant), _reward_count);
    }

    public void SetRewardRune(int _rune_id, RuneAbilityInfo _abil_info = null, int _reward_count = 0)
    {
        CloseAllSlot();

        if (null != runeSlot)
        {
            runeSlot.Init(_rune_id, 0, _abil_info, _reward_count);
            UIMgr.SetActive(runeSlot.gameObject, true);
        }
    }

    public void SetRewardAccessory(int _accessory_id, AccessoryAbilityInfo _abil_info = null, int _reward_count = 0)
    {
        CloseAllSlot();

        if (null != accessorySlot)
        {
            accessorySlot.Init(_accessory_id, 0, _abil_info, _reward_count);
            UIMgr.SetActive(accessorySlot.gameObject, true);
        }
    }

    public void SetRewardRandomRune(int _rune_id)
    {
        CloseAllSlot();

        if (null != runeSlot)
        {
            // A random rune passes a fixed string in place of an ability info.
            runeSlot.Init(_rune_id, "rune_0_0");
            UIMgr.SetActive(runeSlot.gameObject, true);
        }
    }

    public void SetRewardFixedRune(int _package_id)
    {
        CloseAllSlot();

        if (null != runeSlot)
        {
            // The package id goes to the rune slot; RewardGroup.IsFixedRuneSlot later checks the
            // active rune slot's packageID.
            runeSlot.InitFixedRune(_package_id);
            UIMgr.SetActive(runeSlot.gameObject, true);
        }
    }

    public void SetRewardRune(GDS_ClientDefine.GDS_Rune _script)
    {
        CloseAllSlot();

        if (null != runeSlot)
        {
            // A script-only rune is shown with zeros for the other two values.
            runeSlot.Init(_script, 0, 0);
            UIMgr.SetActive(runeSlot.gameObject, true);
        }
    }

    public void SetRewardRune(RuneData _rune_data)
    {
        CloseAllSlot();

        if (null != runeSlot)
        {
            runeSlot.Init(_rune_data);
            UIMgr.SetActive(runeSlot.gameObject, true);
        }
    }

    public void SetRewardAccessory(GDS_ClientDefine.GDS_Accessory _script)
    {
        CloseAllSlot();

        if (null != accessorySlot)
        {
            accessorySlot.Init(_script, 0, 0);
            UIMgr.SetActive(accessorySlot.gameObject, true);
        }
    }

    public void SetRewardAccessory(AccessoryData _rune_data)
    {
        CloseAllSlot();

        if (null != accessorySlot)
        {
            accessorySlot.Init(_rune_data);
            UIMgr.SetActive(accessorySlot.gameObject, true);
        }
    }

    public void SetRewardItem(int _item_id, int _item_count = 0, bool _is_count = false)
    {
        CloseAllSlot();

        if (null != itemSlot)
        {
            // _item_count and _is_count go straight to the item slot.
            itemSlot.Init(_item_id, _item_count, _is_count);
            UIMgr.SetActive(itemSlot.gameObject, true);
        }
    }

    public void SetRewardItem(GDS_ClientDefine.GDS_Item _script, int _item_count = 0)
    {
        CloseAllSlot();

        // This setter checks the script rather than itemSlot, so itemSlot must be assigned when
        // the script is not null.
        if (null != _script)
        {
            itemSlot.Init(_script, _item_count, false);
            UIMgr.SetActive(itemSlot.gameObject, true);
        }
    }

    public void SetRewardImage(GDE_RewardType _reward_type, int _value)
    {
        CloseAllSlot();

        if (null != rewardImage)
        {
            // The value is handed to the reward type view along with the type.
            rewardImage.Init(_reward_type, _value);
            UIMgr.SetActive(rewardImage.gameObject, true);
        }
    }

    public void Clear()
    {
        // Each view clears its own content before the cell hides them.
        if (null != actorSlot)
        {
            actorSlot.Clear();
        }

        if (null != runeSlot)
        {
            runeSlot.Clear();
        }

        if (null != itemSlot)
        {
            itemSlot.Clear();
        }

        if (null != accessorySlot)
        {
            accessorySlot.Clear();
        }

        if (null != rewardImage)
        {
            rewardImage.Clear();
        }

        // Hiding comes last, so the cell ends up empty even when some views are not assigned.
        CloseAllSlot();
    }

    /// <summary>
    /// Calls SetActive directly on each assigned view, turning every one of them off.
    /// </summary>
    private void CloseAllSlot()
    {
        if (null != actorSlot)
        {
            actorSlot.gameObject.SetActive(false);
        }

        if (null != runeSlot)
        {
            runeSlot.gameObject.SetActive(false);
        }

        if (null != accessorySlot)
        {
            accessorySlot.gameObject.SetActive(false);
        }

        if (null != itemSlot)
        {
            itemSlot.gameObject.SetActive(false);
        }

        if (null != rewardImage)
        {
            rewardImage.gameObject.SetActive(false);
        }
    }
}
