/*
 * Shows the DungeonToken currency: read once on enable, then set from each DungeonToken change
 * event's value.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_DungeonToken : MonoBehaviour
{
	public Text		valueText;

	#region MONOBEHAVIOUR ENABLE&DISABLE
	void OnEnable()
	{
		CurrencyMgr.eventChangedCurrency		+= notifyChangedDungeonToken;
		
		UpdateDungeonToken();
	}

	void OnDisable()
	{
		CurrencyMgr.eventChangedCurrency		-= notifyChangedDungeonToken;
	}
	#endregion

	void SetDungeonToken(int value)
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
	void notifyChangedDungeonToken(GDE_PriceType priceType, int value)
	{
		// Changes to other currencies leave the text alone.
		if (priceType != GDE_PriceType.DungeonToken) return;
		
		SetDungeonToken(value);
	}
	#endregion

	/// <summary>
	/// Shows the account's current DungeonToken.
	/// </summary>
	void UpdateDungeonToken()
	{
		SetDungeonToken(CurrencyMgr.Instance.GetCurrency(GDE_PriceType.DungeonToken));
	}
}
