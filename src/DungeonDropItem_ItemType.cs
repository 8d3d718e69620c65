/*
 * Shows an item drop with the item's sheet icon and localized name.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class DungeonDropItem_ItemType : MonoBehaviour {
    public ItemSlotUI itemSlot;
    public LocalizeString nameText;

    public void Init(DungeonDropInfo _drop_info) {
        GDS_ClientDefine.GDS_Item script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(_drop_info.itemID);
        // With no sheet row for the ID, the slot and the name are left untouched and keep whatever
        // they showed before.
        if (null == script) {
            return;
        }

        if (null != itemSlot && null != itemSlot.itemImage) {
            itemSlot.itemImage.LoadImage(script.IconPath);
        }
        if (null != nameText) {
            nameText.SetLocaleKey(script.InName);
        }
    }
}
