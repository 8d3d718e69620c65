/*
 * Shows the account's ValorPoint currency, read on enable and afterwards updated from CurrencyMgr
 * change events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_ValorPoint : MonoBehaviour
{
    public Text valorPointText;

    void OnEnable()
    {
        // The handler is attached before the first read and removed in OnDisable.
        CurrencyMgr.eventChangedCurrency += notifyChangedValorPoint;

        UpdateValorPoint();
    }


    void OnDisable()
    {
        CurrencyMgr.eventChangedCurrency -= notifyChangedValorPoint;
    }

    void SetValorPoint(int value)
    {
        if (null != valorPointText)
        {
            valorPointText.text = Helper_Account.ConvertGoodsNumber(value);

            // Rich text is on only when the formatted value contains "color".
            valorPointText.supportRichText = valorPointText.text.Contains("color");
        }
    }

    void notifyChangedValorPoint(GDE_PriceType price_type, int value)
    {
        // Currency events report every price type, so only ValorPoint changes reach the text.
        if (price_type == GDE_PriceType.ValorPoint)
            SetValorPoint(value);
    }

    /// <summary>
    /// Shows the account's current ValorPoint.
    /// </summary>
    void UpdateValorPoint()
    {
        SetValorPoint(CurrencyMgr.Instance.GetCurrency(GDE_PriceType.ValorPoint));
    }
}
