/*
 * Shows held accessories against the account's maxActorSlotCount, refreshed on enable and on each
 * accessory change event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_Accessory : MonoBehaviour
{
    public Text txtHasAccessoryCount;
    
    bool _slotExtend = false;
    
    private void OnEnable()
    {
        AccessoryDataMgr.eventChangeAccessory += UpdateItemSlot;
        // Refreshing on enable fills the text before any change event arrives.
        UpdateItemSlot(0);
    }

    private void OnDisable()
    {
        AccessoryDataMgr.eventChangeAccessory -= UpdateItemSlot;
        UpdateItemSlot(0);
    }
    
    private void SetHasAccessoryCount(int curr, int max)
    {
        if (null != txtHasAccessoryCount)
        {
            txtHasAccessoryCount.text = curr + "/" + max;
        }
    }

    /// <summary>
    /// Held accessories against the account's slots; the slot extend mark shows when they are full.
    /// </summary>
    void UpdateItemSlot(int _changed)
    {
        int curr = AccessoryDataMgr.Instance.accessoryCount;
        int max = AccountMgr.Instance.maxActorSlotCount;
        // Full once curr reaches max: 50 of 50 sets it, 49 of 50 does not.
        _slotExtend = max <= curr;
        SetHasAccessoryCount(curr, max);
    }
}
