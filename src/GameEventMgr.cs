using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Sends game event reward claims and relays them to static events.
/// </summary>
public class GameEventMgr
{
	private static GameEventMgr _instance = null;
	public static GameEventMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new GameEventMgr();
			return _instance;
		}
	}

	public static event Action	eventLevelupPackageReward;
	public static event Action	eventChangedGameEvent;

	private readonly List<int> _levelupRewardLevels = new List<int>();
	private readonly List<GameEventData> _gameEventList = new List<GameEventData>();

	/// <summary>
	/// The game events the server runs; listed in the lobby while they last.
	/// </summary>
	public List<GameEventData> gameEventList { get { return _gameEventList; } }

	/// <summary>
	/// The game events of the user state reply (after the login) replace the list; the lobby
	/// hears of them, as the reply may come after the lobby was shown.
	/// </summary>
	public void InitGameEvent(List<DefGameEvent> _events)
	{
		_gameEventList.Clear();
		foreach (DefGameEvent def in _events)
		{
			GameEventData data = new GameEventData();
			data.eventID = def.eventId;
			data.startTime = DateTimeOffset.FromUnixTimeSeconds(def.startTime).LocalDateTime;
			data.endTime = DateTimeOffset.FromUnixTimeSeconds(def.endTime).LocalDateTime;
			data.eventType = (GDE_EventType)def.eventType;
			data.eventValue = def.eventValue;
			data.difficultyGroupId = def.difficultyGroupId;
			data.discoveryGroupId = def.discoveryGroupId;
			_gameEventList.Add(data);
		}

		if (eventChangedGameEvent != null)
			eventChangedGameEvent();
	}

	/// <summary>
	/// Whether the level-up package reward of a team level was taken.
	/// </summary>
	public bool IsLevelupPackageReward(int _level)
	{
		return _levelupRewardLevels.Contains(_level);
	}

	/// <summary>
	/// The level-up package of the shop sheet; its rewards are the rows of the level-up package sheet.
	/// </summary>
	public static GDS_ClientDefine.GDS_Shop GetLevelupPackageShop()
	{
		List<GDS_ClientDefine.GDS_Shop> list = ShopMgr.GetGoodsTypeList(GDE_ShopGoodsType.LevelUpPackage);
		return (0 < list.Count) ? list[0] : null;
	}

	public static bool IsLevelupPackageBought()
	{
		GDS_ClientDefine.GDS_Shop shop = GetLevelupPackageShop();
		return null != shop && 0 < ShopMgr.Instance.GetBuyCount(shop.ID);
	}

	/// <summary>
	/// A reward is ready once the package is bought and the team level reached, until it is taken.
	/// </summary>
	public LevelUpPacakgeAlignType GetLevelupPackageState(GDS_ClientDefine.GDS_ShopLevelUpPackage _script)
	{
		if (IsLevelupPackageReward(_script.ReqTeamLevel))
			return LevelUpPacakgeAlignType.Receive;
		if (IsLevelupPackageBought() && _script.ReqTeamLevel <= AccountMgr.Instance.level)
			return LevelUpPacakgeAlignType.Reward;
		return LevelUpPacakgeAlignType.None;
	}

	/// <summary>
	/// The level-up package rewards, ready ones first, then the ones to come, then the taken ones.
	/// </summary>
	public List<GDS_ClientDefine.GDS_ShopLevelUpPackage> GetLevelupPackageList()
	{
		Dictionary<int, GDS_ClientDefine.GDS_ShopLevelUpPackage> rows = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopLevelUpPackageMgr>().DataList;
		List<LevelUpPackageData> dataList = new List<LevelUpPackageData>();
		foreach (GDS_ClientDefine.GDS_ShopLevelUpPackage script in rows.Values)
		{
			LevelUpPackageData data = new LevelUpPackageData();
			data.id = script.ID;
			data.reqTeamLevel = script.ReqTeamLevel;
			data.rewardType = script.RewardType;
			data.rewardParam = script.Reward;
			data.alignType = GetLevelupPackageState(script);
			dataList.Add(data);
		}
		dataList.Sort(new LevelUpPackageComparer());

		List<GDS_ClientDefine.GDS_ShopLevelUpPackage> list = new List<GDS_ClientDefine.GDS_ShopLevelUpPackage>();
		for (int i = 0; i < dataList.Count; ++i)
			list.Add(rows[dataList[i].id]);
		return list;
	}

	/// <summary>
	/// Days checked in the attendance cycle and in the beginner attendance.
	/// </summary>
	public int attendanceCount { get; private set; }
	public int beginnerAttendanceCount { get; private set; }

	public void TryAttendanceInfo()
	{
		NetworkMgr.GetInstance().Request(new C2S_AttendanceInfo());
	}

	/// <summary>
	/// A new check brings its reward (balances, items, stamina, a hero) and plays its day's clear in the attendance window.
	/// </summary>
	public void Recv_AttendanceInfo(S2C_AttendanceInfo _res)
	{
		attendanceCount = _res.attendanceCount;
		beginnerAttendanceCount = _res.beginnerAttendanceCount;
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);
		AccountMgr.Instance.SetStamina(_res.stamina);
		for (int i = 0; i < _res.heroes.Count; ++i)
			ActorDataMgr.Instance.AddActorData(_res.heroes[i]);
		AttendanceWindow.isClearAin = _res.isNewAttendance;
	}

	public void InitLevelupPackageReward(List<int> _levels)
	{
		_levelupRewardLevels.Clear();
		_levelupRewardLevels.AddRange(_levels);
	}

	/// <summary>
	/// The guild buff of the account's team level while it is in a guild; null otherwise.
	/// </summary>
	public static GDS_ClientDefine.GDS_GuildBuff FindGuildBuff()
	{
		if (null == GuildMgr.Instance.myGuildInfo)
			return null;

		int level = AccountMgr.Instance.level;
		foreach (GDS_ClientDefine.GDS_GuildBuff script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GuildBuffMgr>().DataList.Values)
		{
			if (script.MinTeamLevel <= level && level <= script.MaxTeamLevel)
				return script;
		}
		return null;
	}

	public void TryLevelupPackageReward(int _shop_id, int _level)
	{
		C2S_LevelupPackageReward req = new C2S_LevelupPackageReward();
		req.shopId = _shop_id;
		req.level = _level;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_LevelupPackageReward(S2C_LevelupPackageReward _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		if (!_levelupRewardLevels.Contains(_res.level))
			_levelupRewardLevels.Add(_res.level);

		if (eventLevelupPackageReward != null)
			eventLevelupPackageReward();
	}
}
