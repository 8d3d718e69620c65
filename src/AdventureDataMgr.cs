using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the scenario progress and relays map selection to static events.
/// </summary>
public class AdventureDataMgr
{
	private static AdventureDataMgr _instance = null;
	public static AdventureDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new AdventureDataMgr();
			return _instance;
		}
	}

	public static event Action<GDE_DifficultyType>	eventChangedDiff;
	public static event Action	eventSelectedMap;
	public static event Action	eventCloseMapList;
	public static event Action<ScenarioIcon>	eventSelectedScenarioIcon;
	public static event Action<bool>	eventOpenMapInfo;

	private readonly List<int> _clearMapIds = new List<int>();

	private AdventureDataMgr()
	{
		BattleHandle.eventFinishBattle += OnFinishBattle;
	}

	public int lastMapId { get; private set; }

	// 지금 보고 있는 난이도, 시나리오, 맵
	public GDE_DifficultyType curDiffType { get; private set; } = GDE_DifficultyType.Normal;
	public int selectedScenarioID { get; private set; }
	public int selectedMapID { get; private set; }
	// 처음 깨서 첫 클리어 보상을 보여줄 맵 (없으면 0)
	public int firstClearMapID { get; set; }

	public bool IsClearMap(int _map_id)
	{
		return _clearMapIds.Contains(_map_id);
	}

	public void TryScenarioInfo()
	{
		NetworkMgr.GetInstance().Request(new C2S_ScenarioInfo());
	}

	/// <summary>
	/// The last played map becomes the selected one.
	/// </summary>
	public void Recv_ScenarioInfo(S2C_ScenarioInfo _res)
	{
		_clearMapIds.Clear();
		_clearMapIds.AddRange(_res.clearMapIds);
		lastMapId = _res.lastMapId;

		if (eventSelectedMap != null)
			eventSelectedMap();
	}

	/// <summary>
	/// 난이도 변경. 같은 난이도면 알리지 않는다.
	/// </summary>
	public void SetDifficulty(GDE_DifficultyType _diff_type)
	{
		if (curDiffType == _diff_type)
			return;

		curDiffType = _diff_type;
		DataStorage.Battle.SaveLastPlayScenarioInfo((int)curDiffType, selectedScenarioID, selectedMapID);

		if (eventChangedDiff != null)
			eventChangedDiff(curDiffType);
	}

	/// <summary>
	/// 시나리오 아이콘 선택: 맵 목록이 그 시나리오를 보여준다.
	/// </summary>
	public void SelectScenario(ScenarioIcon _icon)
	{
		selectedScenarioID = _icon.iconData.scenarioID;

		if (eventSelectedScenarioIcon != null)
			eventSelectedScenarioIcon(_icon);
	}

	/// <summary>
	/// 맵 선택: 그 맵의 battle handle이 현재 전투가 되고, 맵 정보가 열린다.
	/// </summary>
	public void SelectMap(int _map_id)
	{
		if (null == BattleHandle.SelectMap(_map_id))
			return;

		selectedMapID = _map_id;
		DataStorage.Battle.SaveLastPlayScenarioInfo((int)curDiffType, selectedScenarioID, selectedMapID);

		if (eventSelectedMap != null)
			eventSelectedMap();
	}

	public void OpenMapInfo(bool _is_open)
	{
		if (eventOpenMapInfo != null)
			eventOpenMapInfo(_is_open);
	}

	public void CloseMapList()
	{
		if (eventCloseMapList != null)
			eventCloseMapList();
	}

	/// <summary>
	/// 이긴 전투의 맵은 깬 맵이 된다.
	/// </summary>
	private void OnFinishBattle(BattleFinishType _finish_type)
	{
		BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
		if (BattleFinishType.Win == _finish_type && null != handle && 0 < handle.curMapID)
			SetClearMap(handle.curMapID);
	}

	/// <summary>
	/// 맵을 깬 것으로 둔다 (전투 승리). 처음 깬 맵이면 true.
	/// </summary>
	public bool SetClearMap(int _map_id)
	{
		lastMapId = _map_id;
		if (_clearMapIds.Contains(_map_id))
			return false;

		_clearMapIds.Add(_map_id);
		firstClearMapID = _map_id;
		return true;
	}

	/// <summary>
	/// 난이도의 시나리오들, ID 순.
	/// </summary>
	public List<GDS_ClientDefine.GDS_Scenario> GetScenarioList(GDE_DifficultyType _diff_type)
	{
		List<GDS_ClientDefine.GDS_Scenario> list = new List<GDS_ClientDefine.GDS_Scenario>();
		foreach (GDS_ClientDefine.GDS_Scenario scenario in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ScenarioMgr>().DataList.Values)
		{
			if (scenario.DifficultyType == _diff_type)
				list.Add(scenario);
		}
		list.Sort((x, y) => x.ID.CompareTo(y.ID));
		return list;
	}

	/// <summary>
	/// 시나리오의 맵들 (MapID1..MapID10 중 0이 아닌 것, 순서대로).
	/// </summary>
	public static List<GDS_ClientDefine.GDS_Map> GetMapList(GDS_ClientDefine.GDS_Scenario _scenario)
	{
		List<GDS_ClientDefine.GDS_Map> list = new List<GDS_ClientDefine.GDS_Map>();
		if (null == _scenario)
			return list;

		int[] mapIds = { _scenario.MapID1, _scenario.MapID2, _scenario.MapID3, _scenario.MapID4, _scenario.MapID5,
			_scenario.MapID6, _scenario.MapID7, _scenario.MapID8, _scenario.MapID9, _scenario.MapID10 };
		for (int i = 0; i < mapIds.Length; ++i)
		{
			GDS_ClientDefine.GDS_Map map = (0 < mapIds[i]) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(mapIds[i]) : null;
			if (null != map)
				list.Add(map);
		}
		return list;
	}

	/// <summary>
	/// 시나리오의 맵을 모두 깼는가.
	/// </summary>
	public bool IsClearScenario(GDS_ClientDefine.GDS_Scenario _scenario)
	{
		List<GDS_ClientDefine.GDS_Map> mapList = GetMapList(_scenario);
		for (int i = 0; i < mapList.Count; ++i)
		{
			if (false == IsClearMap(mapList[i].ID))
				return false;
		}
		return 0 < mapList.Count;
	}

	/// <summary>
	/// 팀 레벨이 되고, 앞 시나리오(ReqScenario)를 모두 깼으면 열린다.
	/// </summary>
	public bool IsUnlockScenario(GDS_ClientDefine.GDS_Scenario _scenario)
	{
		if (null == _scenario || AccountMgr.Instance.level < _scenario.ReqTeamLevel)
			return false;

		if (0 == _scenario.ReqScenario)
			return true;

		return IsClearScenario(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario>(_scenario.ReqScenario));
	}

	/// <summary>
	/// 맵은 시나리오가 열려 있고 바로 앞 맵을 깼으면 열린다.
	/// </summary>
	public bool IsUnlockMap(GDS_ClientDefine.GDS_Scenario _scenario, int _map_index)
	{
		if (false == IsUnlockScenario(_scenario))
			return false;

		if (0 == _map_index)
			return true;

		List<GDS_ClientDefine.GDS_Map> mapList = GetMapList(_scenario);
		return _map_index <= mapList.Count && IsClearMap(mapList[_map_index - 1].ID);
	}
}
