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

	public int lastMapId { get; private set; }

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
}
