/*
 * Shows the account's GuildPoint currency in valorPointText. It reads the value on enable and then
 * follows CurrencyMgr change events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_GuildSiegeCoin : MonoBehaviour
{
    public Text valorPointText;

    void OnEnable()
    {
        CurrencyMgr.eventChangedCurrency += notifyChangedGuildPoint;

        UpdateValorPoint();
    }


    void OnDisable()
    {
        CurrencyMgr.eventChangedCurrency -= notifyChangedGuildPoint;
    }

    void UpdateValorPoint()
    {
        SetValorPoint(CurrencyMgr.Instance.GetCurrency(GDE_PriceType.GuildPoint));
    }

    void SetValorPoint(int value)
    {
        if (null != valorPointText)
        {
            valorPointText.text = Helper_Account.ConvertGoodsNumber(value);

            // Rich text is turned on only when the formatted value contains "color".
            valorPointText.supportRichText = valorPointText.text.Contains("color");
        }
    }

    /// <summary>
    /// Currency events cover every price type, so anything other than GuildPoint is ignored.
    /// </summary>
    void notifyChangedGuildPoint(GDE_PriceType price_type, int value)
    {
        if (price_type == GDE_PriceType.GuildPoint)
            SetValorPoint(value);
    }

    
}
