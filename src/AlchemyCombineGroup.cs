/*
 * Fills one alchemy group of three material slots and picks out the slot holding a given item.
 * InitData must run first: it chooses three item IDs by item type, builds an ItemInfo for each
 * from the data sheet with the count held, and hands it to the TransmuteSlot at the same index.
 * SelectSlot and TransmuteItemSlot then match each slot to the item by comparing item script IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;

public class AlchemyCombineGroup : MonoBehaviour
{
    const int ITEM_SLOT_COUNT = 3;
    const int RUNE_ID = 1001;
    const int ESSENCE_FIRE_ID = 1101;
    const int ESSENCE_WATER_ID = 1104;
    const int ESSENCE_EARTH_ID = 1107;

    public Text textGroupTitle;
    public List<TransmuteSlot> slotList;
    List<ItemInfo> _iteminfoList = new List<ItemInfo>();


    public void SelectSlot(ItemInfo _itemInfo)
    {
        if (null != slotList && slotList.Count > 0)
        {
            for (int i = 0; i < slotList.Count; i++)
            {
                // Every slot is set on each call, so selecting one item clears the highlight on
                // all the others.
                slotList[i].SetSelect(slotList[i].ItemInfo.item_script.ID == _itemInfo.item_script.ID);
            }
        }
    }

    public void TransmuteItemSlot(ItemInfo _itemInfo)
    {
        if (null != slotList && slotList.Count > 0)
        {
            for (int i = 0; i < slotList.Count; i++)
            {
                // Each slot gets its own match result; only the matching one plays its animation.
                slotList[i].OnTransmuteItem(slotList[i].ItemInfo.item_script.ID == _itemInfo.item_script.ID);
            }
        }
    }

    /// <summary>
    /// The group's three materials: the rune jewels from RUNE_ID up, or the fire, water and earth
    /// essences; each with the count held.
    /// </summary>
    public void InitData(GDE_ItemType _item_type)
    {
        int[] itemIds = (GDE_ItemType.RuneJewel == _item_type)
            ? new int[] { RUNE_ID, RUNE_ID + 1, RUNE_ID + 2 }
            : new int[] { ESSENCE_FIRE_ID, ESSENCE_WATER_ID, ESSENCE_EARTH_ID };

        // The key uses the enum value's name, so RuneJewel gives the key ui_alchemy_RuneJewel.
        if (null != textGroupTitle)
            textGroupTitle.text = LocalizeMgr.GetLocalizeString("ui_alchemy_" + _item_type);

        _iteminfoList.Clear();
        for (int i = 0; i < ITEM_SLOT_COUNT && i < itemIds.Length; i++)
        {
            ItemInfo info = new ItemInfo();
            info.item_script = GameDataSheetManager.GetData<GDS_Item>(itemIds[i]);
            info.SetFinalCount(ItemInfoMgr.Instance.GetItemCount(itemIds[i]));
            _iteminfoList.Add(info);

            if (null != slotList && i < slotList.Count && null != info.item_script)
                slotList[i].Init(info);
        }
    }
}
