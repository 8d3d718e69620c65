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
}
