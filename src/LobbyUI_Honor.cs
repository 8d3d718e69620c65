/*
 * Shows the account's HonorPoint currency, read on enable and then updated from CurrencyMgr change
 * events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_Honor : MonoBehaviour
{
    public Text valueText;

    void OnEnable()
    {
        CurrencyMgr.eventChangedCurrency += notifyChangedHonorPoint;

        UpdateHonorPoint();
    }

    void OnDisable()
    {
        CurrencyMgr.eventChangedCurrency -= notifyChangedHonorPoint;
    }
    
    void SetHonorPoint(int value)
    {
        if (null != valueText)
        {
            valueText.text = Helper_Account.ConvertGoodsNumber(value);

            // Rich text is enabled only when the formatted text contains "color".
            if(valueText.text.Contains("color"))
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
    /// The event carries every currency type, so only HonorPoint updates this text.
    /// </summary>
    void notifyChangedHonorPoint(GDE_PriceType priceType, int value)
    {
        if (priceType == GDE_PriceType.HonorPoint)
            SetHonorPoint(value);
    }

    /// <summary>
    /// Shows the account's current HonorPoint.
    /// </summary>
    void UpdateHonorPoint()
    {
        SetHonorPoint(CurrencyMgr.Instance.GetCurrency(GDE_PriceType.HonorPoint));
    }
}
