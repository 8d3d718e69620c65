using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Sends mission reward claims and relays their results to static events.
/// </summary>
public class MissionMgr
{
	private static MissionMgr _instance = null;
	public static MissionMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new MissionMgr();
			return _instance;
		}
	}

	public static event Action<GDE_MissionType>	eventReceiveReward;
	public static event Action	eventChangedMissionList;

	/// <summary>
	/// Keyed by day type, then mission type, with at most one entry per pair.
	/// </summary>
	private readonly Dictionary<GDE_MissionDayType, Dictionary<GDE_MissionType, DefMission>> _missions = new Dictionary<GDE_MissionDayType, Dictionary<GDE_MissionType, DefMission>>();
	private readonly Dictionary<int, DefAchieve> _achieves = new Dictionary<int, DefAchieve>();

	private DefMission FindMission(GDE_MissionDayType _day_type, GDE_MissionType _type)
	{
		Dictionary<GDE_MissionType, DefMission> missions;
		DefMission mission;
		if (_missions.TryGetValue(_day_type, out missions) && missions.TryGetValue(_type, out mission))
			return mission;
		return null;
	}

	/// <summary>
	/// Unlike FindMission, this stores a new empty entry when the pair is missing. Use FindMission
	/// for lookups that must not add one.
	/// </summary>
	private DefMission GetMission(GDE_MissionDayType _day_type, GDE_MissionType _type)
	{
		DefMission mission = FindMission(_day_type, _type);
		if (null == mission)
		{
			mission = new DefMission();
			mission.dayType = (int)_day_type;
			mission.missionType = (int)_type;
			if (!_missions.ContainsKey(_day_type))
				_missions.Add(_day_type, new Dictionary<GDE_MissionType, DefMission>());
			_missions[_day_type][_type] = mission;
		}
		return mission;
	}

	/// <summary>
	/// The mission row of a day type and mission type; null when the sheet has none.
	/// </summary>
	public static GDS_ClientDefine.GDS_Mission FindMissionScript(GDE_MissionDayType _day_type, GDE_MissionType _type)
	{
		// The first match wins if the sheet holds the same pair twice.
		foreach (GDS_ClientDefine.GDS_Mission script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_MissionMgr>().DataList.Values)
		{
			if (script.MissionDayType == _day_type && script.MissionType == _type)
				return script;
		}
		return null;
	}

	/// <summary>
	/// The missions of a day type open at the account's level, except its all-clear mission: a
	/// reward ready first, then the ones under way, then the taken ones (MissionDataComparer).
	/// </summary>
	public List<MissionItemData> GetMissionList(GDE_MissionDayType _day_type)
	{
		List<MissionItemData> list = new List<MissionItemData>();
		foreach (GDS_ClientDefine.GDS_Mission script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_MissionMgr>().DataList.Values)
		{
			// Rows above the account's level never appear, which also keeps them out of
			// GetClearCount.
			if (script.MissionDayType != _day_type || script.MissionType == GDE_MissionType.PerfectClear || AccountMgr.Instance.level < script.TeamLevel)
				continue;

			list.Add(GetMissionItemData(script));
		}
		list.Sort(new MissionDataComparer());
		return list;
	}

	public MissionItemData GetMissionItemData(GDS_ClientDefine.GDS_Mission _script)
	{
		DefMission mission = FindMission(_script.MissionDayType, _script.MissionType);

		MissionItemData data = new MissionItemData();
		data.day_type = _script.MissionDayType;
		data.type = _script.MissionType;
		data.count = (null != mission) ? mission.count : 0;
		data.alignType = MissionAlignType.None;
		// A taken reward shows Receive even when the count has reached Count. A missing server
		// entry counts as 0.
		if (null != mission && mission.isReward)
			data.AddMissionItemFlag(MissionItemFlag.Receive);
		else if (_script.Count <= data.count)
			data.AddMissionItemFlag(MissionItemFlag.Reward);
		return data;
	}

	/// <summary>
	/// The achievements shown: one appears once the achievement it follows is achieved. A reward
	/// ready first, then the ones under way (furthest first), then the taken ones
	/// (AchieveDataComparer).
	/// </summary>
	public List<AchieveData> GetAchieveList()
	{
		Dictionary<int, GDS_ClientDefine.GDS_Achieve> rows = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AchieveMgr>().DataList;
		List<AchieveData> list = new List<AchieveData>();
		foreach (GDS_ClientDefine.GDS_Achieve script in rows.Values)
		{
			GDS_ClientDefine.GDS_Achieve precede;
			// A predecessor ID of 0 or less, or one not in the sheet, does not hide the row.
			if (0 < script.Appear_ReqMissionID && rows.TryGetValue(script.Appear_ReqMissionID, out precede) && !IsAchieved(precede))
				continue;

			DefAchieve achieve;
			_achieves.TryGetValue(script.ID, out achieve);

			AchieveData data = new AchieveData();
			data.id = script.ID;
			data.type = script.AchieveType;
			data.script = script;
			data.count = (null != achieve) ? achieve.count : 0;
			data.AddMissionItemFlag(MissionItemFlag.None);
			if (null != achieve && achieve.isReward)
				data.AddMissionItemFlag(MissionItemFlag.Receive);
			else if (script.Count <= data.count)
				data.AddMissionItemFlag(MissionItemFlag.Reward);
			list.Add(data);
		}
		list.Sort(new AchieveDataComparer());
		return list;
	}

	private bool IsAchieved(GDS_ClientDefine.GDS_Achieve _script)
	{
		DefAchieve achieve;
		// Achieved means the reward was taken or the count has reached the row's Count.
		return _achieves.TryGetValue(_script.ID, out achieve) && (achieve.isReward || _script.Count <= achieve.count);
	}

	/// <summary>
	/// The all-clear mission counts the day type's missions whose reward was taken.
	/// </summary>
	public int GetClearCount(GDE_MissionDayType _day_type)
	{
		int count = 0;
		List<MissionItemData> list = GetMissionList(_day_type);
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].IsMissionItemFlag(MissionItemFlag.Receive))
				++count;
		}
		return count;
	}

	public bool IsMissionReward(GDE_MissionDayType _day_type, GDE_MissionType _type)
	{
		DefMission mission = FindMission(_day_type, _type);
		return null != mission && mission.isReward;
	}

	public void TryMissionList()
	{
		NetworkMgr.GetInstance().Request(new C2S_MissionList());
	}

	public void Recv_MissionList(S2C_MissionList _res)
	{
		// This is a full replace: missions and achievements absent from the response are dropped.
		_missions.Clear();
		for (int i = 0; i < _res.missions.Count; ++i)
		{
			DefMission mission = _res.missions[i];
			// Missions are copied into new entries, while achievements below store the response
			// objects themselves.
			DefMission held = GetMission((GDE_MissionDayType)mission.dayType, (GDE_MissionType)mission.missionType);
			held.count = mission.count;
			held.isReward = mission.isReward;
		}

		_achieves.Clear();
		for (int i = 0; i < _res.achieves.Count; ++i)
			_achieves[_res.achieves[i].achieveId] = _res.achieves[i];

		if (eventChangedMissionList != null)
			eventChangedMissionList();
	}

	public void TryAchieveReward(int _achieve_id)
	{
		C2S_AchieveReward req = new C2S_AchieveReward();
		req.achieveId = _achieve_id;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_AchieveReward(S2C_AchieveReward _res)
	{
		DefAchieve achieve;
		if (!_achieves.TryGetValue(_res.achieveId, out achieve))
		{
			// An achievement not yet known gets a new entry, so its taken state holds until the
			// next list.
			achieve = new DefAchieve();
			achieve.achieveId = _res.achieveId;
			_achieves.Add(_res.achieveId, achieve);
		}
		achieve.isReward = true;

		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);

		// Achievement rewards report GDE_MissionType.None, since they carry no mission type.
		if (eventReceiveReward != null)
			eventReceiveReward(GDE_MissionType.None);
	}

	public void TryMissionReward(GDE_MissionDayType _day_type, GDE_MissionType _type)
	{
		C2S_MissionReward req = new C2S_MissionReward();
		req.dayType = (int)_day_type;
		req.missionType = (int)_type;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The reward's balances are applied before listeners refresh the mission list.
	/// </summary>
	public void Recv_MissionReward(S2C_MissionReward _res)
	{
		// GetMission records the reward even for a pair the last list lacked.
		GetMission((GDE_MissionDayType)_res.dayType, (GDE_MissionType)_res.missionType).isReward = true;
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);

		if (eventReceiveReward != null)
			eventReceiveReward((GDE_MissionType)_res.missionType);
	}
}
