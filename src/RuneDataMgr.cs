using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the account's runes and relays rune changes to static events.
/// </summary>
public class RuneDataMgr
{
	private static RuneDataMgr _instance = null;
	public static RuneDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new RuneDataMgr();
			return _instance;
		}
	}

	public static event Action<int>	eventChangeRune;
	public static event Action<RuneData, ActorData>	eventEquipRune;
	public static event Action<RuneData, ActorData>	eventUnequipRune;
	public static event Action<int>	eventSellRune;
	public static event Action<int>	eventSellRuneList;
	public static event Action<List<DefReward>>	eventSellRuneListReward;
	public static event Action<RuneData>	eventEnhanceRune;
	public static event Action<bool>	eventEndEnchantAni;
	public static event Action<bool>	eventChangedSellMode;
	public static event Action<RuneData>	eventChangedSelectRuneData;
	public static event Action<RuneData>	eventChangedSelectEquipRuneData;
	public static event Action<RuneData>	eventChangedSelectSellRuneData;
	public static event Action<RuneData>	eventChangedRuneData;
	public static event Action<RuneData>	eventChangeRuneDataOption;
	public static event Action<RuneData, int>	eventAbilityChangeRuneDataOption;
	public static event Action<bool>	eventChnageActiveChangeProcess;
	public static event Action<RuneData>	eventAddedEquipRune;
	public static event Action<RuneData>	eventRemovedEquipRune;
	public static event Action	eventRemoveNewRune;
	public static event Action	eventUpdateTransmuteItem;

	private readonly RuneInventory _inventory = new RuneInventory();
	private RuneData _enhanceRuneData = null;

	public int runeCount { get { return _inventory.RuneDataDic.Count; } }
	public IEnumerable<RuneData> runeDatas { get { return _inventory.RuneDataDic.Values; } }

	public RuneData FindRune(ulong _rune_serial)
	{
		return _inventory.FindRune(_rune_serial);
	}

	public static RuneData GetEnhanceRuneData()
	{
		return Instance._enhanceRuneData;
	}

	public void ClearEnhanceRuneData()
	{
		_enhanceRuneData = null;
	}

	public static void SendEvent_EndEnchantAni(bool _is_success)
	{
		if (eventEndEnchantAni != null)
			eventEndEnchantAni(_is_success);
	}

	public static void SendEvent_RemovedEquipRune(RuneData _rune_data)
	{
		if (eventRemovedEquipRune != null)
			eventRemovedEquipRune(_rune_data);
	}

	public void TryRuneList()
	{
		NetworkMgr.GetInstance().Request(new C2S_RuneList());
	}

	/// <summary>
	/// The list replaces the inventory; a rune worn by a held hero is put on that hero.
	/// </summary>
	public void Recv_RuneList(S2C_RuneList _res)
	{
		_inventory.Clear();
		for (int i = 0; i < _res.runes.Count; ++i)
		{
			DefRune def = _res.runes[i];
			RuneData rune = new RuneData(null, def.runeUid, def.runeId, def.level, def.abilitys, 0);
			_inventory.AddRune(rune);

			ActorData actor = ActorDataMgr.Instance.GetActorData(def.heroUid);
			if (actor != null)
			{
				rune.EquipActorData = actor;
				actor.Equip(rune);
			}
		}

		if (eventChangeRune != null)
			eventChangeRune(runeCount);
	}
}
