using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the account's accessories and relays accessory changes to
/// static events.
/// </summary>
public class AccessoryDataMgr
{
	private static AccessoryDataMgr _instance = null;
	public static AccessoryDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new AccessoryDataMgr();
			return _instance;
		}
	}

	/// <summary>
	/// The hero info window registers itself here when it opens.
	/// </summary>
	public static MainWindow heroinfowindow = null;

	public static event Action<int>	eventChangeAccessory;
	public static event Action<AccessoryData, ActorData>	eventEquipAccessory;
	public static event Action<AccessoryData, ActorData>	eventUnequipAccessory;
	public static event Action<int>	eventSellAccessory;
	public static event Action<int>	eventSellAccessoryList;
	public static event Action<AccessoryData>	eventEnhanceAccessory;
	public static event Action<AccessoryData>	eventPromoteAccessory;
	public static event Action<bool>	eventChangedSellMode;
	public static event Action<bool>	eventOnChangeBliend;
	public static event Action	eventEnhanceEndIngredient;
	public static event Action	eventEnhancePlayAnimator;
	public static event Action<int, float>	eventOnChangeAniClear;
	public static event Action<bool>	eventEndEnchantAni;
	public static event Action<AccessoryData>	eventChangedSelectAccessoryData;
	public static event Action<AccessoryData>	eventChangedSelectEquipAccessoryData;
	public static event Action<AccessoryData>	eventChangedSelectSellAccessoryData;
	public static event Action<AccessoryData>	eventChangedAccessoryData;
	public static event Action<AccessoryData>	eventRemovedEquipAccessory;
	public static event Action	eventRemoveNewAccessory;

	private readonly Dictionary<ulong, AccessoryData> _accessories = new Dictionary<ulong, AccessoryData>();

	public int accessoryCount { get { return _accessories.Count; } }
	public IEnumerable<AccessoryData> accessoryDatas { get { return _accessories.Values; } }

	public AccessoryData FindAccessory(ulong _accessory_serial)
	{
		AccessoryData data;
		return _accessories.TryGetValue(_accessory_serial, out data) ? data : null;
	}

	public static void SendEvent_RemovedEquipAccessory(AccessoryData _accessory_data)
	{
		if (eventRemovedEquipAccessory != null)
			eventRemovedEquipAccessory(_accessory_data);
	}

	public static void SendEvent_EndEnchantAni(bool _is_success)
	{
		if (eventEndEnchantAni != null)
			eventEndEnchantAni(_is_success);
	}

	/// <summary>
	/// A new accessory of the server joins the held ones (one worn by a held hero is put on it).
	/// </summary>
	public AccessoryData AddAccessory(DefAccessory _def)
	{
		AccessoryData accessory = new AccessoryData(null, _def.accessoryUid, _def.accessoryId, _def.level, _def.abilitys, 0, 0);
		_accessories[_def.accessoryUid] = accessory;

		ActorData actor = ActorDataMgr.Instance.GetActorData(_def.heroUid);
		if (actor != null)
		{
			accessory.EquipActorData = actor;
			actor.Equip(accessory);
		}

		if (eventChangeAccessory != null)
			eventChangeAccessory(accessoryCount);
		return accessory;
	}

	public void TryAccessoryList()
	{
		NetworkMgr.GetInstance().Request(new C2S_AccessoryList());
	}

	/// <summary>
	/// The list replaces the held accessories; one worn by a held hero is put on that hero.
	/// </summary>
	public void Recv_AccessoryList(S2C_AccessoryList _res)
	{
		_accessories.Clear();
		for (int i = 0; i < _res.accessories.Count; ++i)
		{
			DefAccessory def = _res.accessories[i];
			AccessoryData accessory = new AccessoryData(null, def.accessoryUid, def.accessoryId, def.level, def.abilitys, 0, 0);
			_accessories.Add(def.accessoryUid, accessory);

			ActorData actor = ActorDataMgr.Instance.GetActorData(def.heroUid);
			if (actor != null)
			{
				accessory.EquipActorData = actor;
				actor.Equip(accessory);
			}
		}

		if (eventChangeAccessory != null)
			eventChangeAccessory(accessoryCount);
	}

	private readonly HashSet<ulong> _newAccessories = new HashSet<ulong>();

	public bool isSellMode { get; private set; }

	/// <summary>
	/// The accessory the enhance and promotion windows work on (the one picked last).
	/// </summary>
	public AccessoryData selectAccessoryData { get; private set; }

	public List<AccessoryData> GetAccessoryList(int _set_id)
	{
		List<AccessoryData> list = new List<AccessoryData>();
		foreach (AccessoryData data in _accessories.Values)
		{
			if (0 == _set_id || (null != data.AccessoryScript && data.AccessoryScript.AccSet == _set_id))
				list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// The held accessories grouped by set, sets in id order.
	/// </summary>
	public SortedDictionary<int, List<AccessoryData>> GetAccessorySetDic()
	{
		SortedDictionary<int, List<AccessoryData>> dic = new SortedDictionary<int, List<AccessoryData>>();
		foreach (AccessoryData data in _accessories.Values)
		{
			if (null == data.AccessoryScript)
				continue;

			List<AccessoryData> list;
			if (!dic.TryGetValue(data.AccessoryScript.AccSet, out list))
			{
				list = new List<AccessoryData>();
				dic.Add(data.AccessoryScript.AccSet, list);
			}
			list.Add(data);
		}
		return dic;
	}

	public bool IsNewAccessory(AccessoryData _data)
	{
		return null != _data && _newAccessories.Contains(_data.AccessorySerialID);
	}

	public bool IsNewAccessorySet(int _set_id)
	{
		foreach (ulong serial in _newAccessories)
		{
			AccessoryData data = FindAccessory(serial);
			if (null != data && null != data.AccessoryScript && data.AccessoryScript.AccSet == _set_id)
				return true;
		}
		return false;
	}

	public void RemoveNewAccessorySet(int _set_id)
	{
		if (0 < _newAccessories.RemoveWhere(serial => { AccessoryData data = FindAccessory(serial); return null == data || null == data.AccessoryScript || data.AccessoryScript.AccSet == _set_id; }))
		{
			if (eventRemoveNewAccessory != null)
				eventRemoveNewAccessory();
		}
	}

	public void SetSellMode(bool _is_sell_mode)
	{
		isSellMode = _is_sell_mode;
		if (eventChangedSellMode != null)
			eventChangedSellMode(_is_sell_mode);
	}

	/// <summary>
	/// A touched accessory: picked for the sale in sell mode, otherwise shown and kept for the
	/// enhance and promotion windows.
	/// </summary>
	public void SelectAccessory(AccessoryData _data)
	{
		if (isSellMode)
		{
			if (null != _data && !_data.IsEquipped)
				_data.IsCheck = !_data.IsCheck;
			if (eventChangedSelectSellAccessoryData != null)
				eventChangedSelectSellAccessoryData(_data);
			return;
		}

		selectAccessoryData = _data;
		if (eventChangedSelectAccessoryData != null)
			eventChangedSelectAccessoryData(_data);
	}

	/// <summary>
	/// An accessory the selected hero wears was touched (null: none).
	/// </summary>
	public void SelectEquipAccessory(AccessoryData _data)
	{
		if (eventChangedSelectEquipAccessoryData != null)
			eventChangedSelectEquipAccessoryData(_data);
	}

	public List<AccessoryData> GetCheckAccessoryList()
	{
		List<AccessoryData> list = new List<AccessoryData>();
		foreach (AccessoryData data in _accessories.Values)
		{
			if (data.IsCheck && !data.IsEquipped)
				list.Add(data);
		}
		return list;
	}

	public void ClearCheckAccessory()
	{
		foreach (AccessoryData data in _accessories.Values)
			data.IsCheck = false;
	}

	/// <summary>
	/// The accessory leaves the hero that wore it; with a hero uid it goes on that hero.
	/// </summary>
	public void Recv_AccessoryEquip(S2C_AccessoryEquip _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		AccessoryData data = FindAccessory(_res.accessoryUid);
		if (null == data)
			return;

		ActorData before = data.EquipActorData;
		if (null != before)
		{
			before.Unequip(data);
			data.EquipActorData = null;
			if (eventUnequipAccessory != null)
				eventUnequipAccessory(data, before);
		}

		ActorData actor = ActorDataMgr.Instance.GetActorData(_res.heroUid);
		if (null == actor)
			return;

		foreach (AccessoryData worn in _accessories.Values)
		{
			if (worn != data && worn.EquipActorData == actor && worn.EquipSlot == data.EquipSlot)
			{
				actor.Unequip(worn);
				worn.EquipActorData = null;
				if (eventUnequipAccessory != null)
					eventUnequipAccessory(worn, actor);
				break;
			}
		}

		data.EquipActorData = actor;
		actor.Equip(data);
		if (eventEquipAccessory != null)
			eventEquipAccessory(data, actor);
	}

	public void TrySellAccessory(List<AccessoryData> _list)
	{
		C2S_AccessorySell req = new C2S_AccessorySell();
		for (int i = 0; null != _list && i < _list.Count; ++i)
		{
			if (!_list[i].IsEquipped)
				req.accessoryUids.Add(_list[i].AccessorySerialID);
		}

		if (0 < req.accessoryUids.Count)
			NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_AccessorySell(S2C_AccessorySell _res)
	{
		int setId = -1;
		RemoveAccessories(_res.accessoryUids, ref setId);
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		SetSellMode(false);

		if (1 == _res.accessoryUids.Count)
		{
			if (eventSellAccessory != null)
				eventSellAccessory(Math.Max(0, setId));
		}
		else if (eventSellAccessoryList != null)
		{
			eventSellAccessoryList(Math.Max(0, setId));
		}

		if (eventChangeAccessory != null)
			eventChangeAccessory(accessoryCount);
	}

	private void RemoveAccessories(List<ulong> _uids, ref int _set_id)
	{
		for (int i = 0; i < _uids.Count; ++i)
		{
			AccessoryData data = FindAccessory(_uids[i]);
			if (null == data)
				continue;

			int set = (null != data.AccessoryScript) ? data.AccessoryScript.AccSet : 0;
			_set_id = (_set_id < 0 || _set_id == set) ? set : 0;
			if (null != data.EquipActorData)
				data.EquipActorData.Unequip(data);
			_accessories.Remove(data.AccessorySerialID);
			_newAccessories.Remove(data.AccessorySerialID);
			data.Remove();
		}
	}

	/// <summary>
	/// Feeds materials to an accessory: it gains their exp (their base exp and per level exp) and
	/// the level the exp sheet gives; nothing is sent without materials or gold for the price.
	/// </summary>
	public bool TryEnhanceAccessory(AccessoryData _data, List<AccessoryData> _materials)
	{
		if (null == _data || null == _materials || _materials.Count <= 0)
			return false;

		int price = _data.AccessoryScript.AccEnchantPrice * _materials.Count;
		if (CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold) < price)
			return false;

		int exp = _data.accExp;
		C2S_AccessoryEnhance req = new C2S_AccessoryEnhance();
		req.accessoryUid = _data.AccessorySerialID;
		for (int i = 0; i < _materials.Count; ++i)
		{
			req.materialUids.Add(_materials[i].AccessorySerialID);
			exp += _materials[i].AccessoryScript.AccBaseExp + _materials[i].AccessoryScript.AccIncExp * _materials[i].enchantLevel;
		}

		int minExp, maxExp;
		req.exp = exp;
		req.level = Math.Min(GameDB.AccessoryMaxLv, Helper_Accessory.FIndAccLevel(_data.AccessoryScript.Group, exp, out minExp, out maxExp));
		_data.SetBeforData();
		NetworkMgr.GetInstance().Request(req);
		return true;
	}

	/// <summary>
	/// Promotes an accessory to its next grade, paying its promote price and one material.
	/// </summary>
	public bool TryPromoteAccessory(AccessoryData _data, AccessoryData _material)
	{
		if (null == _data || null == _material || _data == _material || _data.AccessoryScript.NextGradeAcc <= 0
			|| CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold) < _data.AccessoryScript.AccPromotePrice)
			return false;

		C2S_AccessoryEnhance req = new C2S_AccessoryEnhance();
		req.accessoryUid = _data.AccessorySerialID;
		req.materialUids.Add(_material.AccessorySerialID);
		req.isPromote = true;
		req.nextAccessoryId = _data.AccessoryScript.NextGradeAcc;
		_data.SetBeforData();
		NetworkMgr.GetInstance().Request(req);
		return true;
	}

	/// <summary>
	/// The materials go; the accessory takes the server's level and exp, or its next grade. The
	/// windows' blind, on since the request, comes off.
	/// </summary>
	public void Recv_AccessoryEnhance(S2C_AccessoryEnhance _res)
	{
		int setId = -1;
		RemoveAccessories(_res.materialUids, ref setId);
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		if (eventOnChangeBliend != null)
			eventOnChangeBliend(false);

		AccessoryData data = (null != _res.accessory) ? FindAccessory(_res.accessory.accessoryUid) : null;
		if (null == data)
			return;

		if (_res.isPromote)
		{
			GDS_ClientDefine.GDS_Accessory next = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Accessory>(_res.accessory.accessoryId);
			if (null != next)
				data.ChangeAccessoryGrade(next);
			if (eventPromoteAccessory != null)
				eventPromoteAccessory(data);
		}
		else
		{
			data.enchantLevel = _res.accessory.level;
			data.SetExp(_res.exp);
			if (eventEnhanceAccessory != null)
				eventEnhanceAccessory(data);
			if (eventEnhancePlayAnimator != null)
				eventEnhancePlayAnimator();
			// each used material's slot clears (no clip length is known here: at once)
			for (int i = 0; i < _res.materialUids.Count; ++i)
			{
				if (eventOnChangeAniClear != null)
					eventOnChangeAniClear(i, 0f);
			}
		}

		if (eventChangedAccessoryData != null)
			eventChangedAccessoryData(data);
		if (eventEnhanceEndIngredient != null)
			eventEnhanceEndIngredient();
	}
}
