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


    /// <summary>
    /// Match is by item script ID: every slot with that ID is selected and all others are
    /// deselected.
    /// </summary>
    public void SelectSlot(ItemInfo _itemInfo)
    {
        if (null != slotList && slotList.Count > 0)
        {
            for (int i = 0; i < slotList.Count; i++)
            {
                // Each slot must already hold an ItemInfo with a script, and the argument must not
                // be null, or the comparison throws.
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
                // All slots receive the call, but only the matching ones trigger the animation.
                slotList[i].OnTransmuteItem(slotList[i].ItemInfo.item_script.ID == _itemInfo.item_script.ID);
            }
        }
    }

}
