/*
 * Shows how many items of GameDB.TransMaterialID the account holds. The count is read on enable
 * and refreshed from item change events while enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_TransItem : MonoBehaviour
{
    public Text valueText;

    void OnEnable()
    {
        ItemInfoMgr.eventChangedItemInfo += OnChangedItemInfo;

        UpdateDiamond();
    }

    void OnDisable()
    {
        ItemInfoMgr.eventChangedItemInfo -= OnChangedItemInfo;
    }

    /// <summary>
    /// Shows how many trans material items the account holds.
    /// </summary>
    void UpdateDiamond()
    {
        // The count comes from ItemInfoMgr for the one item ID set in GameDB.
        SetDiamond(ItemInfoMgr.Instance.GetItemCount(GameDB.TransMaterialID));
    }

    void SetDiamond(int value)
    {
        if (null != valueText)
        {
            valueText.text = Helper_Account.ConvertGoodsNumber(value);

            // Rich text is enabled only when the formatted count contains "color".
            if (valueText.text.Contains("color"))
            {
                valueText.supportRichText = true;
            }
            else
            {
                valueText.supportRichText = false;
            }
        }
    }

    void OnChangedItemInfo(int _item_id, int _count)
    {
        // Item events fire for every item, so only this item ID triggers a refresh. The refresh
        // re-reads the manager and does not use the event's count.
        if (_item_id == GameDB.TransMaterialID)
        {
            UpdateDiamond();
        }
    }
}
