using UnityEngine;

/// <summary>
/// 전투 scene 진입과 종료.
/// battle handle의 map type으로 전투 scene을 로드하고, scene의 전투 스테이지를 초기화(Init)한다.
/// </summary>
public class BattleMgr
{
	private static BattleMgr _instance = null;

	public static BattleMgr instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new BattleMgr();
			}
			return _instance;
		}
	}

	private BattleStage _curStage = null;

	public BattleStage GetCurrentStage()
	{
		return _curStage;
	}

	/// <summary>
	/// 전투 scene을 로드하고 scene의 전투 스테이지를 시작한다
	/// </summary>
	public static void StartBattle(BattleHandle _handle)
	{
		// The old stage is released before loading starts, so _curStage stays null until the new
		// scene's callback sets it.
		instance.ReleaseStage();

		// Read into a local so the callback uses the map type of this call, even if the handle
		// changes during loading.
		GDE_MapType mapType = _handle.curMapType;
		LoadScene.GotoBattle(mapType, () => instance.OnLoadedBattleScene(mapType));
	}

	/// <summary>
	/// 전투 스테이지를 해제하고 로비로 돌아간다
	/// </summary>
	public void GotoLobby(System.Action _on_lobby = null)
	{
		UIMgr.CloseAllWindow();
		ReleaseStage();
		LoadScene.GotoLobby(_on_lobby);
	}

	private void OnLoadedBattleScene(GDE_MapType _map_type)
	{
		// The scene root is found by the scene name. When none exists, the camera stays unparented
		// and the bundle copy below is not parented either.
		string sceneName = LoadScene.GetBattleSceneName(_map_type);
		GameObject sceneRoot = GameObject.Find(sceneName);
		InitBattleCamera(sceneRoot);
		_curStage = AddBattleStage(sceneRoot, _map_type);
		if (null == _curStage)
		{
			// 씬 루트에 스테이지가 없으면 씬 번들의 씬 오브젝트를 씬 루트 아래에 둔다.
			GameObject sceneObject = AssetBundleManager.LoadAsGameObject(GetBattleSceneBundle(_map_type) + "/" + sceneName);
			if (null != sceneObject)
			{
				sceneObject.name = sceneName;
				if (null != sceneRoot)
				{
					sceneObject.transform.SetParent(sceneRoot.transform, false);
				}
				_curStage = AddBattleStage(sceneObject, _map_type);
			}
		}
		// Init runs only when one of the two lookups found a stage. Otherwise no stage runs and
		// _curStage stays null.
		if (null != _curStage)
		{
			_curStage.Init();
		}
	}

	private void ReleaseStage()
	{
		if (null != _curStage)
		{
			_curStage.Release();
			_curStage = null;
		}
	}

	/// <summary>
	/// 전투는 씬의 본 카메라(MainCamera)로 본다. 씬에 본 카메라가 없으면 씬 루트 아래에 하나 둔다.
	/// </summary>
	private static void InitBattleCamera(GameObject _scene_root)
	{
		if (null != Camera.main)
		{
			return;
		}

		GameObject cameraObject = new GameObject("Main Camera");
		// The tag is what lets Camera.main return this camera on later calls.
		cameraObject.tag = "MainCamera";
		if (null != _scene_root)
		{
			cameraObject.transform.SetParent(_scene_root.transform, false);
		}
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
	}

	/// <summary>
	/// 전투 씬이 들어 있는 씬 번들
	/// </summary>
	private static string GetBattleSceneBundle(GDE_MapType _map_type)
	{
		// Map types not listed here, such as Scenario and Daily, use the general battle bundle.
		switch (_map_type)
		{
			case GDE_MapType.Arena:
			case GDE_MapType.ArenaMinor:		return AssetBundlePath.ASSET_BUNDLE_SCENE_ARENA;
			case GDE_MapType.TeamArena:
			case GDE_MapType.ArenaWorld:		return AssetBundlePath.ASSET_BUNDLE_SCENE_TEAMARENA;
			case GDE_MapType.Expedition:		return AssetBundlePath.ASSET_BUNDLE_SCENE_EXPEDITION;
			case GDE_MapType.GuildRaid:
			case GDE_MapType.AncientGodRaid:	return AssetBundlePath.ASSET_BUNDLE_SCENE_RAID;
			case GDE_MapType.GuildSiege:		return AssetBundlePath.ASSET_BUNDLE_SCENE_GUILD;
			case GDE_MapType.EndlessTower:
			case GDE_MapType.EndlessTowerBoss:	return AssetBundlePath.ASSET_BUNDLE_SCENE_ENDLESSTOWER;
			default:							return AssetBundlePath.ASSET_BUNDLE_SCENE_BATTLE;
		}
	}

	/// <summary>
	/// map type별 전투 scene에 놓인 전투 스테이지
	/// </summary>
	private static BattleStage AddBattleStage(GameObject _scene_root, GDE_MapType _map_type)
	{
		if (null == _scene_root)
		{
			return null;
		}

		// A type not listed, or a root without the matching component, gives null, which sends the
		// caller to the bundle copy.
		switch (_map_type)
		{
			case GDE_MapType.Scenario:			return _scene_root.GetComponent<BattleStage_Scenario>();
			case GDE_MapType.Daily:				return _scene_root.GetComponent<BattleStage_Daily>();
			case GDE_MapType.DungeonBoss:		return _scene_root.GetComponent<BattleStage_Raid>();
			case GDE_MapType.SpecialDungeon:	return _scene_root.GetComponent<BattleStage_SpecialDungeon>();
			case GDE_MapType.AncientGodRaid:	return _scene_root.GetComponent<BattleStage_AncientDungeon>();
			case GDE_MapType.HeroDungeon:		return _scene_root.GetComponent<BattleStage_HeroDungeon>();
			case GDE_MapType.Event_HeroDungeon:	return _scene_root.GetComponent<BattleStage_EventHeroDungeon>();
			case GDE_MapType.EndlessTower:
			case GDE_MapType.EndlessTowerBoss:	return _scene_root.GetComponent<BattleStage_EndlessTower>();
			case GDE_MapType.Expedition:		return _scene_root.GetComponent<BattleStage_Expedition>();
			case GDE_MapType.GuildRaid:			return _scene_root.GetComponent<BattleStage_GuildRaid>();
			case GDE_MapType.GuildSiege:		return _scene_root.GetComponent<BattleStage_GuildSiege>();
			case GDE_MapType.Arena:
			case GDE_MapType.ArenaMinor:		return _scene_root.GetComponent<BattleStage_Arena>();
			case GDE_MapType.TeamArena:			return _scene_root.GetComponent<BattleStage_TeamArena>();
			case GDE_MapType.ArenaWorld:		return _scene_root.GetComponent<BattleStage_WorldTeamArena>();
		}

		return null;
	}
}
