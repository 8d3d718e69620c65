using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Relays the endless tower's ranking and stage selection to static events.
/// </summary>
public class EndlessTowerDataMgr
{
	private static EndlessTowerDataMgr _instance = null;
	public static EndlessTowerDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new EndlessTowerDataMgr();
			return _instance;
		}
	}

	public static event Action<List<EndlessTowerRankingListData>>	eventTopRankingList;
	public static event Action	eventResetMonthly;
	public static event Action	eventSelectedIcon;
	public static event Action	eventStartPrepareAni;
	public static event Action	eventEndPrepareAni;

	// 층은 1층부터. 난이도별로 깬 가장 높은 층.
	private readonly Dictionary<GDE_DifficultyType, int> _clearFloorDic = new Dictionary<GDE_DifficultyType, int>();

	private EndlessTowerDataMgr()
	{
		BattleHandle.eventFinishBattle += OnFinishBattle;
	}

	/// <summary>
	/// 고른 층의 전투를 이기면 그 층을 깬 것으로 둔다.
	/// </summary>
	private void OnFinishBattle(BattleFinishType _finish_type)
	{
		if (BattleFinishType.Win == _finish_type && null != BattleHandle.GetCurrentBattleHandler<BattleHandle_EndlessTower>())
			SetClearFloor(curDiffType, selectedFloor);
	}

	public GDE_DifficultyType curDiffType { get; private set; } = GDE_DifficultyType.Normal;
	public int selectedFloor { get; private set; }
	// 이번 달 시즌이 끝나는 시각 (GameTime 초)
	public long seasonResetTime { get; private set; }

	public void TryEndlessTowerRankList(GDE_DifficultyType _diff_type = GDE_DifficultyType.Normal)
	{
		C2S_EndlessTowerRankList req = new C2S_EndlessTowerRankList();
		req.difficulty = (int)_diff_type;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// 로그인 뒤의 모드 상태: 난이도별 깬 층과 시즌 끝. 시즌이 바뀌었으면 월간 초기화를 알린다.
	/// </summary>
	public void Recv_UserState(S2C_UserState _res)
	{
		DefPlayerEndlessTower data = _res.endlessTower;
		if (null == data)
			return;

		bool isReset = 0 < seasonResetTime && seasonResetTime != data.seasonReset;
		seasonResetTime = data.seasonReset;

		_clearFloorDic.Clear();
		GDE_DifficultyType[] diffs = { GDE_DifficultyType.Normal, GDE_DifficultyType.Hard, GDE_DifficultyType.Hell };
		for (int i = 0; i < diffs.Length && i < data.clearFloors.Count; ++i)
			_clearFloorDic[diffs[i]] = data.clearFloors[i];

		if (isReset && eventResetMonthly != null)
			eventResetMonthly();
	}

	public int GetClearFloor(GDE_DifficultyType _diff_type)
	{
		int floor;
		_clearFloorDic.TryGetValue(_diff_type, out floor);
		return floor;
	}

	/// <summary>
	/// 층을 깼다 (전투 승리). 더 높은 층일 때만 바뀐다.
	/// </summary>
	public void SetClearFloor(GDE_DifficultyType _diff_type, int _floor)
	{
		if (GetClearFloor(_diff_type) < _floor)
			_clearFloorDic[_diff_type] = _floor;
	}

	/// <summary>
	/// 층은 깬 층 다음 층까지 열린다.
	/// </summary>
	public bool IsOpenFloor(int _floor)
	{
		return _floor <= GetClearFloor(curDiffType) + 1;
	}

	public void SetDifficulty(GDE_DifficultyType _diff_type)
	{
		curDiffType = _diff_type;
		selectedFloor = 0;
	}

	/// <summary>
	/// 층과 지금 난이도의 맵. 없으면 0.
	/// </summary>
	public static int GetMapID(GDS_ClientDefine.GDS_EndlessTower _tower, GDE_DifficultyType _diff_type)
	{
		if (null == _tower)
			return 0;

		switch (_diff_type)
		{
			case GDE_DifficultyType.Hard: return _tower.HardMapID;
			case GDE_DifficultyType.Hell: return _tower.HellMapID;
			default: return _tower.NormalMapID;
		}
	}

	/// <summary>
	/// 열린 층을 고른다: 그 층의 맵이 현재 전투가 된다.
	/// </summary>
	public bool SelectFloor(int _floor)
	{
		if (false == IsOpenFloor(_floor))
			return false;

		GDS_ClientDefine.GDS_EndlessTower tower = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_EndlessTower>(_floor);
		if (null == BattleHandle.SelectMap(GetMapID(tower, curDiffType)))
			return false;

		selectedFloor = _floor;
		if (eventSelectedIcon != null)
			eventSelectedIcon();
		return true;
	}

	/// <summary>
	/// 시즌이 끝났으면 깬 층을 지우고 다음 달로 넘긴 뒤 월간 초기화를 알린다.
	/// </summary>
	public bool CheckResetMonthly()
	{
		if (seasonResetTime <= 0 || GameTime.Time < seasonResetTime)
			return false;

		_clearFloorDic.Clear();
		selectedFloor = 0;
		System.DateTimeOffset end = System.DateTimeOffset.FromUnixTimeSeconds(seasonResetTime);
		seasonResetTime = end.AddMonths(1).ToUnixTimeSeconds();

		if (eventResetMonthly != null)
			eventResetMonthly();
		return true;
	}

	public void StartPrepareAni()
	{
		if (eventStartPrepareAni != null)
			eventStartPrepareAni();
	}

	public void Recv_EndlessTowerRankList(S2C_EndlessTowerRankList _res)
	{
		List<EndlessTowerRankingListData> list = new List<EndlessTowerRankingListData>();
		for (int i = 0; i < _res.ranks.Count; ++i)
		{
			EndlessTowerRankingListData data = new EndlessTowerRankingListData();
			data.SetData(_res.ranks[i]);
			list.Add(data);
		}

		if (eventTopRankingList != null)
			eventTopRankingList(list);
	}
}
