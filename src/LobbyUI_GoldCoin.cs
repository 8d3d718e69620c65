/*
 * Shows the account's Gold currency. It reads the value on enable and then follows CurrencyMgr
 * change events while enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_GoldCoin : MonoBehaviour
{
    public Text valueText;

    void OnEnable()
    {
        // The handler is subscribed before the first read, and it is removed again in OnDisable.
        CurrencyMgr.eventChangedCurrency += notifyChangedGoldCoin;

        UpdateGoldCoin();
    }

    void OnDisable()
    {
        CurrencyMgr.eventChangedCurrency -= notifyChangedGoldCoin;
    }

    void UpdateGoldCoin()
    {
        SetGoldCoin(CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
    }

    void SetGoldCoin(int value)
    {
        if (null != valueText)
        {
            valueText.text = Helper_Account.ConvertGoodsNumber(value);

            // Rich text is switched on only for formatted text containing "color", and off
            // otherwise.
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

    /// <summary>
    /// The currency event fires for every price type, so only Gold changes are applied.
    /// </summary>
    void notifyChangedGoldCoin(GDE_PriceType price_type, int value)
    {
        if (price_type == GDE_PriceType.Gold)
        {
            SetGoldCoin(value);
        }
    }
}
