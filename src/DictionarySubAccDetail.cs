/*
 * Accessory sub-detail popup. While it is open, the selected accessory equip slot's click image is
 * off; closing turns it back on and then hides the popup.
 */
using UnityEngine;

public class DictionarySubAccDetail : MonoBehaviour {
    public DictionaryAccessoryInfo accessoryInfo;

    void OnEnable()
    {
        accessoryInfo.equipSlot[SubWindow_AccessoryAcquireInfoWindow.SelectEquipIndex].SetClickImage(false);
    }

    public void OnClick_CloseSubAccDetail()
    {
        accessoryInfo.equipSlot[SubWindow_AccessoryAcquireInfoWindow.SelectEquipIndex].SetClickImage(true);
        UIMgr.SetActive(this.gameObject, false);
    }
}
