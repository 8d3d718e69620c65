/*
 * Popup showing a rune set chosen in the hero equipment screen, passed to runeSetUI.Init. It
 * closes itself on any rune equip or sale, on a new actor selection, on null rune data, and when
 * Sell, Growup, Promote or WideActorList mode is switched on. Handlers are added on open and
 * removed on close, so a closed window no longer reacts. Opening fills nothing; content arrives
 * only with eventChangedRuneData.
 */
using System.Collections;
using UnityEngine.UI;

public class SubWindow_EquipItemInfo : SubWindow
{
	public RuneSetUI runeSetUI;

	//-------------------------------------------------------------------------------
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.actorEquipItemInfo;
	}
	//-------------------------------------------------------------------------------
	protected override void InitWindow()
	{

	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Open()
	{
		RuneDataMgr.eventEquipRune += OnEquipRune;
	    RuneDataMgr.eventSellRune += OnSellRune;
		RuneDataMgr.eventChangedRuneData += OnChangedSelectEquipRuneData;
		ActorDataMgr.eventChangedHeroInfoMode += OnChangedHeroInfoMode;
		ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
		yield break;
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
		RuneDataMgr.eventEquipRune -= OnEquipRune;
		RuneDataMgr.eventSellRune -= OnSellRune;
		RuneDataMgr.eventChangedRuneData -= OnChangedSelectEquipRuneData;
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
		// Switching one of these modes off, or switching any other mode, leaves the window open.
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

	void OnSellRune(int _rune_set_id)
	{
		CloseWindow();
	}

	void OnEquipRune(RuneData _rune_data, ActorData _actor_data)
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

	void OnChangedSelectEquipRuneData(RuneData _rune_data)
	{
		// Null rune data closes the window instead of updating runeSetUI.
		if (_rune_data == null)
		{
			CloseWindow();
		}
		else
		{
			if (null != runeSetUI)
			{
				runeSetUI.Init(_rune_data);
			}
		}
	}
}
