/*
 * Shows the Supply currency, read on enable and read again whenever a Supply change event arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_ExpeditionPoint : MonoBehaviour
{
	public Text		valueText;

	#region MONOBEHAVIOUR ENABLE&DISABLE
	void OnEnable()
	{
		CurrencyMgr.eventChangedCurrency		+= notifyChangedExpeditionPoint;
		
		UpdatePoint();
	}

	void OnDisable()
	{
		CurrencyMgr.eventChangedCurrency		-= notifyChangedExpeditionPoint;
	}
	#endregion

	void SetPoint(int value)
	{
		if (null != valueText) {
			valueText.text = Helper_Account.ConvertGoodsNumber(value);

			// Rich text is on only when the formatted text contains "color".
			if (valueText.text.Contains ("color"))
				valueText.supportRichText = true;
			else
				valueText.supportRichText = false;
		}
	}

	#region EVENT
	void notifyChangedExpeditionPoint(GDE_PriceType price_type, int value)
	{
		if (price_type != GDE_PriceType.Supply) return;
		
		// The event's value is not used; the amount is read again from CurrencyMgr.
		UpdatePoint();
	}
	#endregion

	/// <summary>
	/// Shows the account's current Supply.
	/// </summary>
	void UpdatePoint()
	{
		SetPoint(CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Supply));
	}
}
