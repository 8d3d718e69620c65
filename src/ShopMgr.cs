using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;
using GDS_ClientDefine;

/// <summary>
/// Created lazily on first access. Sends shop purchases and relays their results to static events.
/// </summary>
public class ShopMgr
{
	private static ShopMgr _instance = null;
	public static ShopMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ShopMgr();
			return _instance;
		}
	}

	public static event Action<int>	eventRecvShopBuy;
	public static event Action<int>	eventRecvEvnetShopBuy;
	public static event Action	eventChangedLimitItemInfo;
	public static event Action<int>	eventChangedRandomShopItem;
	public static event Action<bool>	eventAnniversoryEventShop;
	public static event Action<GDE_ShopCategoryType>	eventChangedCategory;

	/// <summary>
	/// The category the shop windows show; set before a shop window opens or by its toggles.
	/// </summary>
	public GDE_ShopCategoryType curCategoryType { get; private set; }

	private readonly Dictionary<int, LimitItemInfo> _limitItems = new Dictionary<int, LimitItemInfo>();
	private readonly List<ItemDurationData> _itemDurationList = new List<ItemDurationData>();

	/// <summary>
	/// The lasting goods the account bought (daily gem packages), by their shop id (itemID).
	/// </summary>
	public List<ItemDurationData> itemDurationList { get { return _itemDurationList; } }

	public ItemDurationData GetItemDurationData(int _shop_id)
	{
		return _itemDurationList.Find((ItemDurationData _data) => _data.itemID == _shop_id);
	}

	/// <summary>
	/// The lasting goods whose reward was given last; null while none was given.
	/// </summary>
	public ItemDurationData GetSpecialPackRewardData()
	{
		ItemDurationData last = null;
		for (int i = 0; i < _itemDurationList.Count; ++i)
		{
			if (null == last || last.rewardDate < _itemDurationList[i].rewardDate)
				last = _itemDurationList[i];
		}
		return last;
	}

	/// <summary>
	/// The entries of a shop package (GDS_Shop.GoodsID names the package), in id order.
	/// </summary>
	public static List<GDS_ShopPackage> GetPackageList(int _package_id)
	{
		List<GDS_ShopPackage> list = new List<GDS_ShopPackage>();
		foreach (GDS_ShopPackage script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopPackageMgr>().DataList.Values)
		{
			if (script.PackageID == _package_id)
				list.Add(script);
		}
		list.Sort((GDS_ShopPackage _left, GDS_ShopPackage _right) => _left.ID.CompareTo(_right.ID));
		return list;
	}

	private void SetItemDurations(List<DefItemDuration> _durations)
	{
		for (int i = 0; i < _durations.Count; ++i)
		{
			DefItemDuration def = _durations[i];
			ItemDurationData data = GetItemDurationData(def.itemId);
			if (null == data)
			{
				data = new ItemDurationData();
				data.itemID = def.itemId;
				_itemDurationList.Add(data);
			}
			data.itemDurationType = (ItemDurationType)def.durationType;
			data.endDate = DateTimeOffset.FromUnixTimeSeconds(def.endDate).LocalDateTime;
			data.rewardDate = DateTimeOffset.FromUnixTimeSeconds(def.rewardDate).LocalDateTime;
		}
	}

	public void ChangeCategory(GDE_ShopCategoryType _category_type)
	{
		curCategoryType = _category_type;

		if (eventChangedCategory != null)
			eventChangedCategory(_category_type);
	}

	/// <summary>
	/// The goods of one category in id order; disabled rows are left out.
	/// </summary>
	public static List<GDS_Shop> GetCategoryList(GDE_ShopCategoryType _category_type)
	{
		List<GDS_Shop> list = new List<GDS_Shop>();
		foreach (GDS_Shop script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopMgr>().DataList.Values)
		{
			if (script.Category == _category_type && !script.Disable)
				list.Add(script);
		}
		list.Sort((GDS_Shop _left, GDS_Shop _right) => _left.ID.CompareTo(_right.ID));
		return list;
	}

	/// <summary>
	/// The goods of one goods type in id order, whatever their category; disabled rows are left out.
	/// </summary>
	public static List<GDS_Shop> GetGoodsTypeList(GDE_ShopGoodsType _goods_type)
	{
		List<GDS_Shop> list = new List<GDS_Shop>();
		foreach (GDS_Shop script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopMgr>().DataList.Values)
		{
			if (script.GoodsType == _goods_type && !script.Disable)
				list.Add(script);
		}
		list.Sort((GDS_Shop _left, GDS_Shop _right) => _left.ID.CompareTo(_right.ID));
		return list;
	}

	/// <summary>
	/// How often the goods were bought since the count was last reset.
	/// </summary>
	public int GetBuyCount(int _shop_id)
	{
		LimitItemInfo info;
		return _limitItems.TryGetValue(_shop_id, out info) ? info.count : 0;
	}

	/// <summary>
	/// The limit the goods count against (daily, then weekly, monthly, event, account); 0 for none.
	/// </summary>
	public static int GetLimitCount(GDS_Shop _script)
	{
		if (0 < _script.DailyLimit) return _script.DailyLimit;
		if (0 < _script.WeeklyLimit) return _script.WeeklyLimit;
		if (0 < _script.MonthlyLimit) return _script.MonthlyLimit;
		if (0 < _script.EventLimit) return _script.EventLimit;
		return _script.AccountLimit;
	}

	/// <summary>
	/// Goods are sold out once their limit is used up; goods without a limit never are.
	/// </summary>
	public bool IsSoldOut(int _shop_id, int _limit_count)
	{
		return 0 < _limit_count && _limit_count <= GetBuyCount(_shop_id);
	}

	/// <summary>
	/// The time the count of limited goods resets: next midnight for a daily limit, next Monday for
	/// a weekly one, the first of next month for a monthly one; MaxValue for the others.
	/// </summary>
	public static DateTime GetLimitResetTime(int _daily_limit, int _weekly_limit, int _monthly_limit, DateTime _now)
	{
		DateTime today = _now.Date;
		if (0 < _daily_limit)
			return today.AddDays(1);
		if (0 < _weekly_limit)
			return today.AddDays(((int)DayOfWeek.Monday - (int)today.DayOfWeek + 6) % 7 + 1);
		if (0 < _monthly_limit)
			return new DateTime(today.Year, today.Month, 1).AddMonths(1);
		return DateTime.MaxValue;
	}

	public bool TryBuy(GDS_Shop _script)
	{
		return null != _script && TryBuy(_script.ID, _script.PriceType, _script.Price, GetLimitCount(_script), _script.BillingCode);
	}

	public bool TryBuy(GDS_ShopSpecialDungeon _script)
	{
		return null != _script && TryBuy(_script.ID, _script.PriceType, _script.Price, _script.WeeklyLimit, null);
	}

	/// <summary>
	/// Goods bought with an in-game currency ask the server; goods of real cash go to the store
	/// (HiveSDKMgr's in-app purchase). Nothing is sent for goods the account
	/// can't afford or has sold out.
	/// </summary>
	private bool TryBuy(int _shop_id, GDE_PriceType _price_type, int _price, int _limit_count, string _billing_code)
	{
		if (IsSoldOut(_shop_id, _limit_count))
			return false;

		if (GDE_PriceType.RealCash == _price_type)
		{
			HiveSDKMgr.Instance.DoMappingShopID(_billing_code, _shop_id);
			HiveSDKMgr.Instance.Call_InappPurchase(_billing_code);
			return true;
		}

		if (CurrencyMgr.Instance.GetCurrency(_price_type) < _price)
			return false;

		TryShopBuy(_shop_id, 1);
		return true;
	}

	public void TryShopLimitList()
	{
		NetworkMgr.GetInstance().Request(new C2S_ShopLimitList());
	}

	public void Recv_ShopLimitList(S2C_ShopLimitList _res)
	{
		_limitItems.Clear();
		for (int i = 0; i < _res.limits.Count; ++i)
			SetLimitItem(_res.limits[i].shopId, _res.limits[i].count);
		_itemDurationList.Clear();
		SetItemDurations(_res.durations);
		GameEventMgr.Instance.InitLevelupPackageReward(_res.levelupRewardLevels);

		if (eventChangedLimitItemInfo != null)
			eventChangedLimitItemInfo();
	}

	private void SetLimitItem(int _shop_id, int _count)
	{
		LimitItemInfo info = new LimitItemInfo();
		info.product_id = _shop_id;
		info.last_reset_tick = DateTime.Now.Ticks;
		info.count = _count;
		_limitItems[_shop_id] = info;
	}

	public void TryShopBuy(int _shop_id, int _count)
	{
		C2S_ShopBuy req = new C2S_ShopBuy();
		req.shopId = _shop_id;
		req.count = _count;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The account's new balances and item counts, and the account itself (its stamina), come with the
	/// reply and are applied before the purchase is announced.
	/// </summary>
	public void Recv_ShopBuy(S2C_ShopBuy _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);
		AccountMgr.Instance.InitAccount(_res.account);
		AddGoods(_res.heroes, _res.runes);
		SetLimitItem(_res.shopId, _res.buyCount);
		SetItemDurations(_res.durations);

		if (eventRecvShopBuy != null)
			eventRecvShopBuy(_res.shopId);

		GDS_Shop script = GameDataSheetManager.GetData<GDS_Shop>(_res.shopId);
		if (null == script || GDE_ShopCategoryType.Event != script.Category)
			return;
		if (eventRecvEvnetShopBuy != null)
			eventRecvEvnetShopBuy(_res.shopId);
		// the lobby's event shop button leaves once every event goods is sold out
		if (eventAnniversoryEventShop != null)
			eventAnniversoryEventShop(GetCategoryList(GDE_ShopCategoryType.Event).TrueForAll(_goods => IsSoldOut(_goods.ID, GetLimitCount(_goods))));
	}

	private readonly List<RandomShopItemInfo> _randomShopItems = new List<RandomShopItemInfo>();

	/// <summary>
	/// The random shop's slots, as the server last drew them.
	/// </summary>
	public List<RandomShopItemInfo> randomShopItems { get { return _randomShopItems; } }

	/// <summary>
	/// When the random shop draws its slots anew; MinValue before the first list.
	/// </summary>
	public DateTime randomShopResetTime { get; private set; }

	public void TryRandomShopList()
	{
		NetworkMgr.GetInstance().Request(new C2S_RandomShopList());
	}

	public void Recv_RandomShopList(S2C_RandomShopList _res)
	{
		_randomShopItems.Clear();
		for (int i = 0; i < _res.items.Count; ++i)
		{
			DefRandomShopItem def = _res.items[i];
			RandomShopItemInfo info = new RandomShopItemInfo();
			info.seqID = def.seqId;
			info.scriptID = def.scriptId;
			info.isBuy = def.isBuy;
			info.islock = def.isLock;
			info.runeId = def.runeId;
			info.abilList = def.abilitys;
			_randomShopItems.Add(info);
		}
		randomShopResetTime = DateTimeOffset.FromUnixTimeSeconds(_res.resetTime).LocalDateTime;

		if (eventChangedRandomShopItem != null)
			eventChangedRandomShopItem(-1);
	}

	/// <summary>
	/// Buys one slot, unless it is sold, locked, or costs more than the account holds.
	/// </summary>
	public bool TryRandomShopBuy(int _seq_id)
	{
		int index = _randomShopItems.FindIndex((RandomShopItemInfo _info) => _info.seqID == _seq_id);
		if (index < 0 || _randomShopItems[index].isBuy || _randomShopItems[index].islock)
			return false;

		GDS_RandomShop script = GameDataSheetManager.GetData<GDS_RandomShop>(_randomShopItems[index].scriptID);
		if (null != script && CurrencyMgr.Instance.GetCurrency(script.PriceType) < script.Price)
			return false;

		C2S_RandomShopBuy req = new C2S_RandomShopBuy();
		req.seqId = _seq_id;
		NetworkMgr.GetInstance().Request(req);
		return true;
	}

	/// <summary>
	/// The bought slot is marked sold; listeners hear its index.
	/// </summary>
	public void Recv_RandomShopBuy(S2C_RandomShopBuy _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);
		AddGoods(_res.heroes, _res.runes);

		int index = _randomShopItems.FindIndex((RandomShopItemInfo _info) => _info.seqID == _res.seqId);
		if (index < 0)
			return;

		RandomShopItemInfo info = _randomShopItems[index];
		info.isBuy = true;
		_randomShopItems[index] = info;

		if (eventChangedRandomShopItem != null)
			eventChangedRandomShopItem(index);
	}

	/// <summary>
	/// Heroes and runes bought join the account.
	/// </summary>
	private void AddGoods(List<DefHero> _heroes, List<DefRune> _runes)
	{
		for (int i = 0; i < _heroes.Count; ++i)
			ActorDataMgr.Instance.AddActorData(_heroes[i]);
		for (int i = 0; i < _runes.Count; ++i)
			RuneDataMgr.Instance.AddNewRune(_runes[i]);
	}
}
