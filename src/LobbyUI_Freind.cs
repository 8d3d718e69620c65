/*
 * Shows the FriendshipPoint currency: read on enable, then set from each FriendshipPoint change
 * event's value.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_Freind : MonoBehaviour
{
	public Text		valueText;

	#region MONOBEHAVIOUR ENABLE&DISABLE
	void OnEnable()
	{
		CurrencyMgr.eventChangedCurrency		+= notifyChangedFriendshipPoint;
		
		UpdateFriendshipPoint();
	}

	void OnDisable()
	{
		CurrencyMgr.eventChangedCurrency		-= notifyChangedFriendshipPoint;
	}
	#endregion

	void SetFriendshipPoint(int value)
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
	void notifyChangedFriendshipPoint(GDE_PriceType priceType, int value)
	{
		// Changes to other currencies leave the text alone.
		if (priceType != GDE_PriceType.FriendshipPoint) return;
		
		SetFriendshipPoint(value);
	}
	#endregion

	/// <summary>
	/// Shows the account's current FriendshipPoint.
	/// </summary>
	void UpdateFriendshipPoint()
	{
		SetFriendshipPoint(CurrencyMgr.Instance.GetCurrency(GDE_PriceType.FriendshipPoint));
	}
}
