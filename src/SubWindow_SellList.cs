/*
 * Confirmation popup for selling heroes, runes or accessories. A caller first stores the sale in
 * static fields through InitData, then opens the window. Opening enables the buttons, sets the
 * title, question and price, shows up to five of the items and subscribes to the sale events. The
 * sell button sends the whole picked list, not just the five shown, to the matching manager, and
 * any sale event from those managers closes the window. Closing unsubscribes and disables both
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class SubWindow_SellList : SubWindow
{
	/// <summary>
	/// Cap on preview slots. Eight picked runes show only the first five.
	/// </summary>
	private const int MaxViewCount = 5;

	public LocalizeString titleText;
	public LocalizeString descText;
	public LocalizeString priceText;
	public Image priceImage;
	public RewardGroup slotGroup;
	public Button cancelBtn;
	public SpriteList pricePrefab;

	/// <summary>
	/// InitWindow finds this as the Button on priceImage's parent. It stays null when priceImage is
	/// unassigned, and SetInteractable then skips it.
	/// </summary>
	private Button _buyBtn;
	/// <summary>
	/// Static fields outlive the window, so each opening shows whatever the last InitData call
	/// stored.
	/// </summary>
	static bool _isSellActor;
	static bool _isSellRune;
	static int _sellPriceType;
	static int _sellPrice;
	/// <summary>
	/// The window's own copy of the picked heroes, cleared and refilled by each InitData call.
	/// </summary>
	static List<ActorData> _sellActorList = new List<ActorData>();

	//-------------------------------------------------------------------------------
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.sellList;
	}

	//-------------------------------------------------------------------------------
	protected override void InitWindow()
	{
		if (null != priceImage)
		{
			_buyBtn = priceImage.transform.parent.GetComponent<Button>();
		}
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Open()
	{
		SetInteractable(true);
		InitText();
		InitSlotGroup();
		ActorDataMgr.eventSellHero += OnSellHero;
	    RuneDataMgr.eventSellRune += OnSellRune;
		RuneDataMgr.eventSellRuneList += OnSellRuneList;
		AccessoryDataMgr.eventSellAccessory += OnSellAccessory;
		AccessoryDataMgr.eventSellAccessoryList += OnSellAccessoryList;

		yield return null;
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
		ActorDataMgr.eventSellHero -= OnSellHero;
		RuneDataMgr.eventSellRune -= OnSellRune;
		RuneDataMgr.eventSellRuneList -= OnSellRuneList;
		AccessoryDataMgr.eventSellAccessory -= OnSellAccessory;
		AccessoryDataMgr.eventSellAccessoryList -= OnSellAccessoryList;
		SetInteractable(false);
		yield return null;
	}

	//-------------------------------------------------------------------------------
	/// <summary>
	/// A hero sale also hands over the heroes picked for it; runes and accessories come from their
	/// managers' picked lists.
	/// </summary>
	public static void InitData(bool _is_actor, bool _is_rune, int _price_type, int _price, List<ActorData> _actor_list = null)
	{
		// Hero wins over rune when both flags are true. With both false, the sale is of
		// accessories.
		_isSellActor = _is_actor;
		_isSellRune = _is_rune;
		_sellPriceType = _price_type;
		_sellPrice = _price;

		_sellActorList.Clear();
		if (null != _actor_list)
		{
			// The entries are copied, so later edits to the caller's list do not reach this
			// window.
			_sellActorList.AddRange(_actor_list);
		}
	}

	//-------------------------------------------------------------------------------
	void InitText()
	{
		string key;
		if (null != titleText)
		{
			if (_isSellActor)
			{
				key = "ui_actor_sell";
			}
			else if(_isSellRune)
			{
				key = "rune_sell";
			}

			else
			{
				key = "accessory_sell";
			}

			titleText.SetLocaleKey(key);
		}

		if (null != descText && null != titleText)
		{
			if (_isSellActor)
			{
				key = "ui_actor_sell_alert_desc";
			}
			else if(_isSellRune)
			{
				key = "rune_sell_will_question_4";
			}
			else
			{
				key = "accessory_sell_will_question_4";
			}

			descText.SetLocaleKey(key);
		}

		if(null != priceImage)
		{
			// _sellPriceType indexes pricePrefab's sprites to pick the currency icon.
			priceImage.sprite = pricePrefab.GetSprite(_sellPriceType);
		}

		if (null != priceText)
		{
			// The price's digits are passed as the key, so 1500 becomes "1500".
			priceText.SetLocaleKey(_sellPrice.ToString());
		}
	}
	
	//-------------------------------------------------------------------------------
	void InitSlotGroup()
	{
		if (null != slotGroup)
		{
			// Clearing first drops slots left from an earlier opening.
			slotGroup.ClearReward();

			if(_isSellActor)
			{
				InitActorList();
			}
			else if(_isSellRune)
			{
				InitRuneList();
			}
			else
			{
				InitAccessoryList();
			}
		}
	}
	//-------------------------------------------------------------------------------
	// The first MaxViewCount picked items fill the slots.
	void InitActorList()
	{
		for (int i = 0, count = System.Math.Min(_sellActorList.Count, MaxViewCount); i < count; ++i)
		{
			slotGroup.AddRewardActor(i, _sellActorList[i]);
		}
	}
	//-------------------------------------------------------------------------------
	void InitRuneList()
	{
		// This reads the rune manager's picks when the window opens. OnClickSell reads them again,
		// so picks changed in between are what gets sent.
		List<RuneData> list = RuneDataMgr.Instance.GetCheckRuneList();
		for (int i = 0, count = System.Math.Min(list.Count, MaxViewCount); i < count; ++i)
		{
			slotGroup.AddRewardRune(i, list[i]);
		}
	}
	//-------------------------------------------------------------------------------
	void InitAccessoryList()
	{
		List<AccessoryData> list = AccessoryDataMgr.Instance.GetCheckAccessoryList();
		for (int i = 0, count = System.Math.Min(list.Count, MaxViewCount); i < count; ++i)
		{
			slotGroup.AddRewardAccessory(i, list[i]);
		}
	}
	//-------------------------------------------------------------------------------
	/// <summary>
	/// The price button sells the picked items; the sale's reply closes the window.
	/// </summary>
	public void OnClickSell()
	{
		if (_isSellActor)
		{
			// Sends the serial IDs of every stored hero, including those beyond the five shown.
			ActorDataMgr.Instance.TrySellHero(_sellActorList.ConvertAll(actor => actor.actorSerialID));
		}
		else if (_isSellRune)
		{
			RuneDataMgr.Instance.TrySellRune(RuneDataMgr.Instance.GetCheckRuneList());
		}
		else
		{
			AccessoryDataMgr.Instance.TrySellAccessory(AccessoryDataMgr.Instance.GetCheckAccessoryList());
		}
	}
	//-------------------------------------------------------------------------------
	void OnSellHero(System.Collections.Generic.List<ulong> _sell_list)
	{
		// Any hero sale reported while the window is open closes it, whether or not this window's
		// click started it.
		CloseWindow();
	}
	//-------------------------------------------------------------------------------
	void OnSellRune(int _rune_set_id)
	{
		CloseWindow();
	}

	//-------------------------------------------------------------------------------
	void OnSellRuneList(int _rune_set_id)
	{
		CloseWindow();
	}
	//-------------------------------------------------------------------------------
	void OnSellAccessory(int _accessory_set_id)
	{
		CloseWindow();
	}
	//-------------------------------------------------------------------------------
	void OnSellAccessoryList(int _accessory_set_id)
	{
		CloseWindow();
	}
	//-------------------------------------------------------------------------------
	void SetInteractable(bool _interactable)
	{
		// Also called on close, so both buttons stay disabled until the next open.
		if (null != _buyBtn)
		{
			_buyBtn.interactable = _interactable;
		}

		if (null != cancelBtn)
		{
			cancelBtn.interactable = _interactable;
		}
	}
}
