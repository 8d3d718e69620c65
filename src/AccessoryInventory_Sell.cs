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
        // Leaving sell mode cancels the current selection; entering it does nothing here.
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
        // On disable the default buttons come back and the selection is cleared, so a hidden sell
        // panel keeps nothing chosen.
        SetActive(false);
        Clear();
        AccessoryDataMgr.eventChangedSellMode -= OnChangedSellMode;
    }

    public void OnClickSell()
    {
        AccessoryDataMgr.Instance.TrySellAccessory(AccessoryDataMgr.Instance.GetCheckAccessoryList());
    }

    void Clear()
    {
        AccessoryDataMgr.Instance.ClearCheckAccessory();
    }
}
