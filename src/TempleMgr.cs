using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Sends hero summons and relays their results to static events.
/// </summary>
public class TempleMgr
{
	private static TempleMgr _instance = null;
	public static TempleMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new TempleMgr();
			return _instance;
		}
	}

	public static event Action	eventUpdateActorSummonList;
	public static event Action<ActorData>	eventActorCombine;
	public static event Action<eMileageType>	eventUpdateMileage;

	private readonly List<int> _mileages = new List<int>();

	public int GetMileage(eMileageType _mile_type)
	{
		return ((int)_mile_type < _mileages.Count) ? _mileages[(int)_mile_type] : 0;
	}

	/// <summary>
	/// The mileage steps of the sheet, lowest first.
	/// </summary>
	public static List<GDS_ClientDefine.GDS_GachaMile> GetMileageSteps()
	{
		List<GDS_ClientDefine.GDS_GachaMile> steps = new List<GDS_ClientDefine.GDS_GachaMile>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GachaMileMgr>().DataList.Values);
		steps.Sort((GDS_ClientDefine.GDS_GachaMile _left, GDS_ClientDefine.GDS_GachaMile _right) => _left.ReqMile.CompareTo(_right.ReqMile));
		return steps;
	}

	/// <summary>
	/// The highest step the mileage reached (its reward can be taken); null below the first step.
	/// </summary>
	public GDS_ClientDefine.GDS_GachaMile GetRewardStep(eMileageType _mile_type)
	{
		int mileage = GetMileage(_mile_type);
		GDS_ClientDefine.GDS_GachaMile reached = null;
		foreach (GDS_ClientDefine.GDS_GachaMile step in GetMileageSteps())
		{
			if (step.ReqMile <= mileage)
				reached = step;
		}
		return reached;
	}

	/// <summary>
	/// Hands the mileage, the step range it lies in and its type to a handler: the gauge runs from
	/// the step reached (0 before any) to the next step (the last one once all are reached).
	/// </summary>
	public void UpdateMileageHandler(IMileageHandler _handler, eMileageType _mile_type)
	{
		int mileage = GetMileage(_mile_type);
		int min = 0;
		int max = 0;
		foreach (GDS_ClientDefine.GDS_GachaMile step in GetMileageSteps())
		{
			max = step.ReqMile;
			if (mileage < step.ReqMile)
				break;
			min = step.ReqMile;
		}
		if (max <= min)
			min = 0;

		_handler.UpdateMilage(mileage, min, max, _mile_type);
	}

	public void TryMileageInfo()
	{
		NetworkMgr.GetInstance().Request(new C2S_MileageInfo());
	}

	public void Recv_MileageInfo(S2C_MileageInfo _res)
	{
		SetMileages(_res.mileages);
	}

	/// <summary>
	/// Takes the reward of the highest step reached; the server takes that step's mileage.
	/// </summary>
	public bool TryMileageReward(eMileageType _mile_type)
	{
		GDS_ClientDefine.GDS_GachaMile step = GetRewardStep(_mile_type);
		if (null == step)
			return false;

		C2S_MileageReward req = new C2S_MileageReward();
		req.mileType = (int)_mile_type;
		req.itemId = step.GachaItem;
		req.reqMile = step.ReqMile;
		NetworkMgr.GetInstance().Request(req);
		return true;
	}

	public void Recv_MileageReward(S2C_MileageReward _res)
	{
		ItemInfoMgr.Instance.InitItems(_res.items);
		SetMileages(_res.mileages);
	}

	private void SetMileages(List<int> _values)
	{
		if (null == _values || _values.Count <= 0)
			return;

		_mileages.Clear();
		_mileages.AddRange(_values);

		if (eventUpdateMileage != null)
		{
			for (int i = 0; i < _mileages.Count; ++i)
				eventUpdateMileage((eMileageType)i);
		}
	}

	/// <summary>
	/// The heroes and accessories the last summon gave.
	/// </summary>
	public List<ActorData> lastSummonActors { get; private set; } = new List<ActorData>();
	public List<AccessoryData> lastSummonAccessories { get; private set; } = new List<AccessoryData>();

	/// <summary>
	/// Summons with a summon item (or pieces) the account holds instead of a shop price.
	/// </summary>
	public void TryItemSummon(int _item_id)
	{
		C2S_ActorSummon req = new C2S_ActorSummon();
		req.itemId = _item_id;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// A summon row: an item row uses the item (its Param2 count of pieces), a shop row pays its
	/// price; nothing is sent when the account lacks either.
	/// </summary>
	public bool TrySummon(TempleSummonData _data)
	{
		if (null == _data)
			return false;

		if (_data.IsItem)
		{
			int needCount = Math.Max(1, _data.summon_Iteminfo.item_script.Param2);
			if (ItemInfoMgr.Instance.GetItemCount(_data.summon_Iteminfo.item_script.ID) < needCount)
				return false;

			TryItemSummon(_data.summon_Iteminfo.item_script.ID);
			return true;
		}

		if (_data.IsShopItem)
		{
			GDS_ClientDefine.GDS_Shop script = _data.summon_ShopScript;
			if (CurrencyMgr.Instance.GetCurrency(script.PriceType) < script.Price || ShopMgr.Instance.IsSoldOut(script.ID, ShopMgr.GetLimitCount(script)))
				return false;

			TryActorSummon(script.ID);
			return true;
		}

		return false;
	}

	public void TryActorCombine(int _combine_id, List<ulong> _material_uids)
	{
		C2S_ActorCombine req = new C2S_ActorCombine();
		req.combineId = _combine_id;
		GDS_ClientDefine.GDS_ActorCombine script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ActorCombine>(_combine_id);
		req.resultHeroId = (null != script) ? script.ResultActor : 0;
		req.materialUids.AddRange(_material_uids);
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The materials leave the account and the result hero joins it.
	/// </summary>
	public void Recv_ActorCombine(S2C_ActorCombine _res)
	{
		for (int i = 0; i < _res.materialUids.Count; ++i)
			ActorDataMgr.Instance.RemoveActorData(_res.materialUids[i]);
		ActorData actor = (null != _res.hero) ? ActorDataMgr.Instance.AddActorData(_res.hero) : null;
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		if (eventActorCombine != null)
			eventActorCombine(actor);
	}

	public void TryActorSummon(int _shop_id)
	{
		C2S_ActorSummon req = new C2S_ActorSummon();
		req.shopId = _shop_id;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The summoned heroes join the account and the price is taken before the summon list refreshes.
	/// </summary>
	public void Recv_ActorSummon(S2C_ActorSummon _res)
	{
		lastSummonActors = new List<ActorData>();
		for (int i = 0; i < _res.heroes.Count; ++i)
			lastSummonActors.Add(ActorDataMgr.Instance.AddActorData(_res.heroes[i]));
		lastSummonAccessories = new List<AccessoryData>();
		for (int i = 0; i < _res.accessories.Count; ++i)
			lastSummonAccessories.Add(AccessoryDataMgr.Instance.AddAccessory(_res.accessories[i]));
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);
		SetMileages(_res.mileages);

		if (eventUpdateActorSummonList != null)
			eventUpdateActorSummonList();
	}
}
