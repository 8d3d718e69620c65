/*
 * Shows the Gem count, read on enable and then set from Gem change events only.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_Diamond : MonoBehaviour
{
	public Text		valueText;

	#region MONOBEHAVIOUR ENABLE&DISABLE
	void OnEnable()
	{
		CurrencyMgr.eventChangedCurrency		+= notifyChangedDiamond;
		
		UpdateDiamond();
	}

	void OnDisable()
	{
		CurrencyMgr.eventChangedCurrency		-= notifyChangedDiamond;
	}
	#endregion

	void UpdateDiamond()
	{
		SetDiamond(CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
	}

	void SetDiamond(int value)
	{
		if (null != valueText) {
			valueText.text = Helper_Account.ConvertGoodsNumber(value);

			// Rich text is on only when the formatted number contains "color".
			if (valueText.text.Contains ("color"))
				valueText.supportRichText = true;
			else
				valueText.supportRichText = false;
		}
	}

	#region EVENT
	void notifyChangedDiamond(GDE_PriceType priceType, int value)
	{
		if (priceType != GDE_PriceType.Gem) return;
		
		SetDiamond(value);
	}
	#endregion
}
