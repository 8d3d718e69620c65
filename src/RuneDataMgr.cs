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

	private readonly HashSet<ulong> _newRunes = new HashSet<ulong>();

	public bool isSellMode { get; private set; }

	/// <summary>
	/// The held runes of a set, or of every set with 0.
	/// </summary>
	public List<RuneData> GetRuneList(int _rune_set_id)
	{
		List<RuneData> list = new List<RuneData>();
		foreach (RuneData rune in _inventory.RuneDataDic.Values)
		{
			if (0 == _rune_set_id || (null != rune.runeScript && rune.runeScript.RuneSet == _rune_set_id))
				list.Add(rune);
		}
		return list;
	}

	/// <summary>
	/// The held runes grouped by set, sets in id order.
	/// </summary>
	public SortedDictionary<int, List<RuneData>> GetRuneSetDic()
	{
		SortedDictionary<int, List<RuneData>> dic = new SortedDictionary<int, List<RuneData>>();
		foreach (RuneData rune in _inventory.RuneDataDic.Values)
		{
			if (null == rune.runeScript)
				continue;

			List<RuneData> list;
			if (!dic.TryGetValue(rune.runeScript.RuneSet, out list))
			{
				list = new List<RuneData>();
				dic.Add(rune.runeScript.RuneSet, list);
			}
			list.Add(rune);
		}
		return dic;
	}

	/// <summary>
	/// A rune is new from when it is gained until its set's list is looked at.
	/// </summary>
	public bool IsNewRune(RuneData _rune_data)
	{
		return null != _rune_data && _newRunes.Contains(_rune_data.runeSerialID);
	}

	public bool IsNewRuneSet(int _rune_set_id)
	{
		foreach (ulong serial in _newRunes)
		{
			RuneData rune = FindRune(serial);
			if (null != rune && null != rune.runeScript && rune.runeScript.RuneSet == _rune_set_id)
				return true;
		}
		return false;
	}

	public void RemoveNewRuneSet(int _rune_set_id)
	{
		if (0 < _newRunes.RemoveWhere(serial => { RuneData rune = FindRune(serial); return null == rune || null == rune.runeScript || rune.runeScript.RuneSet == _rune_set_id; }))
		{
			if (eventRemoveNewRune != null)
				eventRemoveNewRune();
		}
	}

	public void SetSellMode(bool _is_sell_mode)
	{
		isSellMode = _is_sell_mode;

		if (eventChangedSellMode != null)
			eventChangedSellMode(_is_sell_mode);
	}

	/// <summary>
	/// A touched rune: in sell mode it is picked for the sale, otherwise it is shown.
	/// </summary>
	public void SelectRune(RuneData _rune_data)
	{
		if (isSellMode)
		{
			if (null != _rune_data && !_rune_data.IsEquipped)
				_rune_data.IsCheck = !_rune_data.IsCheck;

			if (eventChangedSelectSellRuneData != null)
				eventChangedSelectSellRuneData(_rune_data);
		}
		else if (eventChangedSelectRuneData != null)
		{
			eventChangedSelectRuneData(_rune_data);
		}
	}

	public void SelectEquipRune(RuneData _rune_data)
	{
		if (eventChangedSelectEquipRuneData != null)
			eventChangedSelectEquipRuneData(_rune_data);
	}

	/// <summary>
	/// The runes picked for a sale (never worn ones).
	/// </summary>
	public List<RuneData> GetCheckRuneList()
	{
		List<RuneData> list = new List<RuneData>();
		foreach (RuneData rune in _inventory.RuneDataDic.Values)
		{
			if (rune.IsCheck && !rune.IsEquipped)
				list.Add(rune);
		}
		return list;
	}

	public void ClearCheckRune()
	{
		foreach (RuneData rune in _inventory.RuneDataDic.Values)
			rune.IsCheck = false;
	}

	public void SetEnhanceRuneData(RuneData _rune_data)
	{
		_enhanceRuneData = _rune_data;
	}

	/// <summary>
	/// The enchant row of a rune's next level: its dust and gold price; null at the top level.
	/// </summary>
	public static GDS_ClientDefine.GDS_RuneEnchant GetEnchantScript(RuneData _rune_data)
	{
		if (null == _rune_data || null == _rune_data.runeScript || Helper_Rune.GetMaxLevel(_rune_data.runeScript) <= _rune_data.enchantLevel)
			return null;

		foreach (GDS_ClientDefine.GDS_RuneEnchant script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RuneEnchantMgr>().DataList.Values)
		{
			if (script.GroupID == _rune_data.runeScript.RuneEnchant && script.EnchantLevel == _rune_data.enchantLevel + 1)
				return script;
		}
		return null;
	}

	public void TryEquipRune(RuneData _rune_data, ActorData _actor_data)
	{
		if (null == _rune_data || null == _actor_data)
			return;

		C2S_RuneEquip req = new C2S_RuneEquip();
		req.runeUid = _rune_data.runeSerialID;
		req.heroUid = _actor_data.actorSerialID;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The rune leaves the hero that wore it; with a hero uid it goes on that hero, taking off the
	/// rune of the same slot.
	/// </summary>
	public void Recv_RuneEquip(S2C_RuneEquip _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		RuneData rune = FindRune(_res.runeUid);
		if (null == rune)
			return;

		ActorData before = rune.EquipActorData;
		if (null != before)
		{
			before.Unequip(rune);
			rune.EquipActorData = null;
			if (eventUnequipRune != null)
				eventUnequipRune(rune, before);
		}

		ActorData actor = ActorDataMgr.Instance.GetActorData(_res.heroUid);
		if (null == actor)
			return;

		RuneData worn = FindRune(actor.RuneInven.GetEquippedSerialID(rune.EquipSlot));
		if (null != worn && worn != rune)
		{
			actor.Unequip(worn);
			worn.EquipActorData = null;
			if (eventUnequipRune != null)
				eventUnequipRune(worn, actor);
		}

		rune.EquipActorData = actor;
		actor.Equip(rune);
		if (eventEquipRune != null)
			eventEquipRune(rune, actor);
	}

	public void TrySellRune(List<RuneData> _rune_list, bool _is_disassemble = false)
	{
		C2S_RuneSell req = new C2S_RuneSell();
		req.isDisassemble = _is_disassemble;
		for (int i = 0; null != _rune_list && i < _rune_list.Count; ++i)
		{
			if (!_rune_list[i].IsEquipped)
				req.runeUids.Add(_rune_list[i].runeSerialID);
		}

		if (0 < req.runeUids.Count)
			NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The sold runes leave the inventory; listeners hear the set of a single sale, or of a list
	/// (0 when it mixed sets), and what the sale or disassembly gave.
	/// </summary>
	public void Recv_RuneSell(S2C_RuneSell _res)
	{
		int setId = -1;
		for (int i = 0; i < _res.runeUids.Count; ++i)
		{
			RuneData rune = FindRune(_res.runeUids[i]);
			if (null == rune)
				continue;

			int runeSet = (null != rune.runeScript) ? rune.runeScript.RuneSet : 0;
			setId = (setId < 0 || setId == runeSet) ? runeSet : 0;
			_inventory.DelRune(rune.runeSerialID);
			_newRunes.Remove(rune.runeSerialID);
		}

		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);
		SetSellMode(false);

		if (1 == _res.runeUids.Count)
		{
			if (eventSellRune != null)
				eventSellRune(Math.Max(0, setId));
		}
		else if (eventSellRuneList != null)
		{
			eventSellRuneList(Math.Max(0, setId));
		}

		if (eventSellRuneListReward != null)
			eventSellRuneListReward(_res.rewards);

		if (eventChangeRune != null)
			eventChangeRune(runeCount);
	}

	/// <summary>
	/// Tries the next level of a rune, unless it is at the top or its gold and dust are lacking.
	/// </summary>
	public bool TryEnhanceRune(RuneData _rune_data)
	{
		GDS_ClientDefine.GDS_RuneEnchant script = GetEnchantScript(_rune_data);
		if (null == script
			|| CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold) < script.Gold
			|| CurrencyMgr.Instance.GetCurrency(GDE_PriceType.RuneDust) < script.RuneDust)
			return false;

		_enhanceRuneData = _rune_data;

		C2S_RuneEnhance req = new C2S_RuneEnhance();
		req.runeUid = _rune_data.runeSerialID;
		NetworkMgr.GetInstance().Request(req);
		return true;
	}

	public void Recv_RuneEnhance(S2C_RuneEnhance _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		RuneData rune = FindRune(_res.runeUid);
		if (null == rune)
			return;

		rune.enchantLevel = _res.level;
		if (rune.IsEquipped)
			rune.EquipActorData.ChangeCombatPower();

		if (eventEnhanceRune != null)
			eventEnhanceRune(rune);
		if (eventChangedRuneData != null)
			eventChangedRuneData(rune);
	}

	public void TryRuneCraft(int _craft_id)
	{
		C2S_RuneCraft req = new C2S_RuneCraft();
		req.craftId = _craft_id;
		GDS_ClientDefine.GDS_RuneCraft script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RuneCraft>(_craft_id);
		req.runeId = (null != script) ? script.ResultRune : 0;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_RuneCraft(S2C_RuneCraft _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);

		if (null != _res.rune)
			AddNewRune(_res.rune);
	}

	/// <summary>
	/// A rune crafted or bought joins the inventory as new.
	/// </summary>
	public void AddNewRune(DefRune _def)
	{
		RuneData rune = new RuneData(null, _def.runeUid, _def.runeId, _def.level, _def.abilitys, 0);
		_inventory.AddRune(rune);
		_newRunes.Add(rune.runeSerialID);

		if (eventAddedEquipRune != null)
			eventAddedEquipRune(rune);
		if (eventChangeRune != null)
			eventChangeRune(runeCount);
	}

	/// <summary>
	/// Asks for a new option in one of the rune's sub slots other than the fixed ones (slots count
	/// from 1, after the main ability); the option change window waits in the background meanwhile.
	/// </summary>
	public void TryRuneOptionChange(RuneData _rune_data, List<int> _fix_slots)
	{
		if (null == _rune_data)
			return;

		C2S_RuneOptionChange req = new C2S_RuneOptionChange();
		req.runeUid = _rune_data.runeSerialID;
		req.fixSlots.AddRange(_fix_slots);
		NetworkMgr.GetInstance().Request(req);

		if (eventChnageActiveChangeProcess != null)
			eventChnageActiveChangeProcess(true);
	}

	/// <summary>
	/// The changed slot takes its new ability; listeners hear the rune and the slot. With no slot
	/// changed (every sub slot fixed) the window's change process ends here.
	/// </summary>
	public void Recv_RuneOptionChange(S2C_RuneOptionChange _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		RuneData rune = FindRune(_res.runeUid);
		GDS_ClientDefine.GDS_AbilityGroup group = (null != _res.ability) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_AbilityGroup>(_res.ability.abilityId) : null;
		if (null == rune || null == group || null == rune.runeScript)
		{
			if (eventChnageActiveChangeProcess != null)
				eventChnageActiveChangeProcess(false);
			return;
		}

		rune.AbilityInfo.ChangeAbility_from_server(group.AbilityType, group.ID, group.IncAbililty, _res.ability.value, rune.runeScript.MaxEnchantAbility, _res.ability.upgrade, _res.slot);
		rune.OptionChangeCount = _res.optionChangeCount;
		if (rune.IsEquipped)
			rune.EquipActorData.ChangeCombatPower();

		if (eventChangeRuneDataOption != null)
			eventChangeRuneDataOption(rune);
		if (eventAbilityChangeRuneDataOption != null)
			eventAbilityChangeRuneDataOption(rune, _res.slot);
	}

	/// <summary>
	/// Transmutes by a transmute row, when the materials and gold are there.
	/// </summary>
	public bool TryTransmute(GDS_ClientDefine.GDS_Transmute _script)
	{
		if (null == _script
			|| ItemInfoMgr.Instance.GetItemCount(_script.MaterialID) < _script.MaterialCount
			|| CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold) < _script.ReqCost)
			return false;

		C2S_Transmute req = new C2S_Transmute();
		req.transmuteId = _script.ID;
		NetworkMgr.GetInstance().Request(req);
		return true;
	}

	public void Recv_Transmute(S2C_Transmute _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);

		if (eventUpdateTransmuteItem != null)
			eventUpdateTransmuteItem();
	}
}
