/*
 * Popup showing the accessory picked in the hero equipment screen. Its content is filled only when
 * AccessoryDataMgr reports a changed accessory: the accessory goes to accessorySetUI and a button
 * is relabelled for enhancing or promoting. While open, the window closes on any accessory equip
 * or sale, on a new actor selection, on null accessory data, and when one of four hero info modes
 * is switched on. All five handlers are added on open and removed on close.
 */
using System.Collections;
using UnityEngine.UI;

public class SubWindow_EquipAccessoryInfo : SubWindow
{
	public AccessorySetUI accessorySetUI;

	public LocalizeString _changelocalize;
	/// <summary>
	/// Starts at End, which ChangeLocalize leaves alone. It keeps the last derived type between
	/// updates.
	/// </summary>
	HasAccessoryType accessoryType = HasAccessoryType.End;
	//-------------------------------------------------------------------------------
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.actorEquipAccessoryInfo;
	}
	//-------------------------------------------------------------------------------
	protected override void InitWindow()
	{

	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Open()
	{
		AccessoryDataMgr.eventEquipAccessory += OnEquipAccessory;
		AccessoryDataMgr.eventSellAccessory += OnSellAccessory;
		AccessoryDataMgr.eventChangedAccessoryData += OnChangedSelectEquipAccessoryData;
		ActorDataMgr.eventChangedHeroInfoMode += OnChangedHeroInfoMode;
		ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
		yield break;
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
		AccessoryDataMgr.eventEquipAccessory -= OnEquipAccessory;
		AccessoryDataMgr.eventSellAccessory -= OnSellAccessory;
		AccessoryDataMgr.eventChangedAccessoryData -= OnChangedSelectEquipAccessoryData;
		ActorDataMgr.eventChangedHeroInfoMode -= OnChangedHeroInfoMode;
		ActorDataMgr.eventSelectedActorData -= OnSelectedActorData;

		yield break;
	}

	void OnSelectedActorData(ActorData _data)
	{
		CloseWindow();
	}

	void OnChangedHeroInfoMode(HeroInfoType _info_type, bool _is_mode)
	{
		// Only Sell, Growup, Promote and WideActorList close the window, and only when switched
		// on. Switching them off, or any other mode, is ignored.
		switch (_info_type)
		{
			case HeroInfoType.Sell:
			case HeroInfoType.Growup:
			case HeroInfoType.Promote:
			case HeroInfoType.WideActorList:
				if (_is_mode)
				{
					CloseWindow();
				}
				break;
		}
	}

	void OnSellAccessory(int _accessory_set_id)
	{
		CloseWindow();
	}

	void OnEquipAccessory(AccessoryData _accessory_data, ActorData _actor_data)
	{
		CloseWindow();
	}

	void OnChangedSellMode(bool _is_sell_mode)
	{
		if (_is_sell_mode)
		{
			CloseWindow();
		}
	}

	void OnChangedSelectEquipAccessoryData(AccessoryData _accessory_data)
	{
		// Null data closes the window instead of updating it.
		if (_accessory_data == null)
		{
			CloseWindow();
		}
		else
		{
			if (null != accessorySetUI)
			{
				accessorySetUI.Init(_accessory_data, 0);
			}
			// The type is derived before the label changes because ChangeLocalize reads this
			// field.
			accessoryType = Helper_Accessory.SetHasAccessoryType(_accessory_data);
			ChangeLocalize();
		}
	}


	void ChangeLocalize()
	{
		// Any other type keeps whatever key the label already had.
		switch (accessoryType)
		{
			case HasAccessoryType.EnhanceType:
				_changelocalize.SetLocaleKey("ui_rune_btn_enchant");
				break;
			case HasAccessoryType.PromoteType:
				_changelocalize.SetLocaleKey("ui_guild_promote");
				break;
		}
	}
}
