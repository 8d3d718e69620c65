using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_Accessory : MonoBehaviour
{
    public Text txtHasAccessoryCount;
    
    bool _slotExtend = false;
    
    private void OnEnable()
    {
        AccessoryDataMgr.eventChangeAccessory += UpdateItemSlot;
        UpdateItemSlot(0);
    }

    /// <summary>
    /// Refreshes on disable too, after unsubscribing.
    /// </summary>
    private void OnDisable()
    {
        AccessoryDataMgr.eventChangeAccessory -= UpdateItemSlot;
        UpdateItemSlot(0);
    }
    
    /// <summary>
    /// Shown as "current/max", e.g. 12/30.
    /// </summary>
    private void SetHasAccessoryCount(int curr, int max)
    {
        if (null != txtHasAccessoryCount)
        {
            txtHasAccessoryCount.text = curr + "/" + max;
        }
    }
}
