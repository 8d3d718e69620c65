/*
 * Switches between the sell and default button groups as the panel enables and disables, and turns
 * the sale checks into a sale. OnClickSell sums the gold price of each checked accessory and opens
 * the sell list window. Cancel, leaving sell mode and disabling the panel all clear the checks in
 * AccessoryDataMgr.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AccessoryInventory_Sell : MonoBehaviour
{
    public GameObject sellBtnGroup;
    public GameObject defaultBtnGroup;


    public void OnClickCancle()
    {
        Clear();
    }

    void OnChangedSellMode(bool _is_sell_mode)
    {
        if (false == _is_sell_mode)
        {
            OnClickCancle();
        }
    }

    void SetActive(bool _is_sell_open)
    {
        if(null != sellBtnGroup)
        {
            sellBtnGroup.SetActive(_is_sell_open);
        }

        if(null != defaultBtnGroup)
        {
            defaultBtnGroup.SetActive(false == _is_sell_open);
        }
    }

    void OnEnable()
    {
        SetActive(true);
        AccessoryDataMgr.eventChangedSellMode += OnChangedSellMode;
    }

    void OnDisable()
    {
        SetActive(false);
        Clear();
        AccessoryDataMgr.eventChangedSellMode -= OnChangedSellMode;
    }

    /// <summary>
    /// The picked accessories go to the sell list popup with their gold price; it sells them.
    /// </summary>
    public void OnClickSell()
    {
        List<AccessoryData> accessories = AccessoryDataMgr.Instance.GetCheckAccessoryList();
        if (0 == accessories.Count)
            return;

        int price = 0;
        // For example, checked accessories priced 100 and 250 gold give a price of 350.
        accessories.ForEach(accessory => price += Helper_Accessory.GetAccessorySellPrice(accessory));
        SubWindow_SellList.InitData(false, false, (int)GDE_PriceType.Gold, price);
        UIMgr.OpenSubWindow(SubWindowType.sellList);
    }

    void Clear()
    {
        AccessoryDataMgr.Instance.ClearCheckAccessory();
    }
}
