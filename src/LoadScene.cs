/*
 * Runs scene loading as a queue of tasks behind a load page. A static Goto method creates a
 * persistent loader for a page type and scene list, adds tasks in order, and calls Run. The
 * coroutine then opens the page and waits for its begin signal. It runs each task to completion in
 * turn, closes the page and waits for its end signal, then invokes the completion callback and
 * destroys the loader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
	public List<SLoadSceneData> loadSceneList;
	public LoadPageType loadPageType = LoadPageType.LoadPage_Normal;

	// 순서대로 실행할 로드 작업
	readonly List<LoadTask> _taskList = new List<LoadTask>();
	// 로드가 끝난 뒤
	System.Action _onComplete = null;

	void Awake ()
	{
		// This class defines no OnGUI, so Unity's GUI layout pass is turned off for it.
		this.useGUILayout = false;
	}

	#region Goto
	/// <summary>
	/// 게임 초기화: 운영 데이터, 패치, 시스템(데이터시트), 로그인 씬, 로그인 윈도우.
	/// </summary>
	public static void GotoGameInitialize()
	{
		LoadScene loader = Create(LoadPageType.LoadPage_Intro, SceneNameConst.LOGIN_UI);

		// Built here but queued last, so the login window scene loads only after the login UI
		// scene.
		LoadTask_Scene_AssetBundle windowTask = new LoadTask_Scene_AssetBundle();
		windowTask.AddSceneData(MainWindowScene.GetMainWindowBundleSceneType(WindowType.loginWindow), MainWindowScene.GetSceneName(WindowType.loginWindow));

		// Tasks run strictly in the order added: initialization, patch init, patch load, data
		// sheets, scene, window.
		loader.AddTask(new LoadTask_GameInitialize());
		loader.AddTask(new LoadTask_PatchInit());
		loader.AddTask(new LoadTask_PatchLoad());
		loader.AddTask(new LoadTask_System());
		loader.AddTask(loader.CreateSceneTask());
		loader.AddTask(windowTask);
		// The login window opens only after every task has finished and the page has closed.
		loader.Run(() => UIMgr.OpenWindow(WindowType.loginWindow));
	}

	/// <summary>
	/// 로비 씬 + 로비 UI 씬.
	/// </summary>
	public static void GotoLobby(System.Action _on_complete = null)
	{
		LoadScene loader = Create(LoadPageType.LoadPage_Lobby, SceneNameConst.LOBBY, SceneNameConst.LOBBY_UI);

		LoadTask_Cache cacheTask = new LoadTask_Cache();
		// The lobby environment bundle is cached after both lobby scenes have loaded.
		cacheTask.AddBundle(AssetBundlePath.ENV_LOBBY);

		loader.AddTask(loader.CreateSceneTask());
		loader.AddTask(cacheTask);
		loader.Run(_on_complete);
	}

	/// <summary>
	/// 전투 씬 (맵 종류별). 씬을 읽은 뒤 _on_complete 가 전투 스테이지를 시작한다.
	/// </summary>
	public static void GotoBattle(GDE_MapType _map_type, System.Action _on_complete)
	{
		LoadScene loader = Create(LoadPageType.LoadPage_Normal, GetBattleSceneName(_map_type));
		loader.AddTask(loader.CreateSceneTask());
		loader.Run(_on_complete);
	}

	/// <summary>
	/// 재시작 씬 (RestartApp).
	/// </summary>
	public static void GotoRestart()
	{
		LoadScene loader = Create(LoadPageType.LoadPage_Fade, SceneNameConst.RESTART);
		loader.AddTask(loader.CreateSceneTask());
		loader.Run(null);
	}
	#endregion // Goto

	#region Process
	static LoadScene Create(LoadPageType _page_type, params string[] _scene_names)
	{
		Debug.Log("[LoadScene] " + _page_type + ": " + string.Join(", ", _scene_names));

		GameObject go = new GameObject("LoadScene");
		// Kept across scene loads so the loader and its running coroutine survive the scenes its
		// tasks load.
		DontDestroyOnLoad(go);

		LoadScene loader = go.AddComponent<LoadScene>();
		loader.loadPageType = _page_type;
		loader.loadSceneList = new List<SLoadSceneData>();
		for (int i = 0; i < _scene_names.Length; ++i)
		{
			loader.loadSceneList.Add(new SLoadSceneData(_scene_names[i]));
		}
		return loader;
	}

	LoadTask_Scene CreateSceneTask()
	{
		LoadTask_Scene task = new LoadTask_Scene();
		for (int i = 0; i < loadSceneList.Count; ++i)
		{
			task.AddSceneData(loadSceneList[i]);
		}
		return task;
	}

	void AddTask(LoadTask _task)
	{
		_taskList.Add(_task);
	}

	/// <summary>
	/// All tasks must be added before this call; the callback is stored for the end of OnProcess.
	/// </summary>
	void Run(System.Action _on_complete)
	{
		_onComplete = _on_complete;
		StartCoroutine(OnProcess());
	}

	IEnumerator OnProcess()
	{
		LoadPage page = CreateLoadPage(loadPageType);

		bool isPageBegin = false;
		bool isPageEnd = false;
		// The page reports its open and close transitions through these callbacks, which set the
		// flags polled below.
		page.SetEvent(() => isPageBegin = true, () => isPageEnd = true);
		bool isPageOpen = page.OpenLoadPage();
		// If the page does not open, both waits are skipped, but the page is still destroyed at
		// the end.
		if (isPageOpen)
		{
			while (false == isPageBegin)
			{
				yield return null;
			}
		}

		for (int i = 0; i < _taskList.Count; ++i)
		{
			LoadTask task = _taskList[i];
			Debug.Log(string.Format("[LoadScene] {0}/{1} {2} ({3})", i + 1, _taskList.Count, task.taskType, task.GetType().Name));

			// Each task runs as its own coroutine on this loader and is polled once per frame. A
			// task whose isDone never becomes true stops the whole chain, including the callback.
			StartCoroutine(task.OnProcess());
			while (false == task.isDone)
			{
				yield return null;
			}
			task.Destory();
		}
		// Clearing the list leaves the loader empty before the callback runs.
		_taskList.Clear();

		if (isPageOpen)
		{
			page.CloseLoadPage();
			while (false == isPageEnd)
			{
				yield return null;
			}
		}
		page.DestoryLoadPage();

		Debug.Log("[LoadScene] done");

		if (null != _onComplete)
		{
			// The callback runs after the page is gone and before the loader object is destroyed.
			_onComplete();
		}
		Destroy(gameObject);
	}

	static LoadPage CreateLoadPage(LoadPageType _page_type)
	{
		GameObject go = new GameObject(_page_type.ToString());
		DontDestroyOnLoad(go);

		switch (_page_type)
		{
		case LoadPageType.LoadPage_Intro:	return go.AddComponent<LoadPage_Intro>();
		case LoadPageType.LoadPage_Lobby:	return go.AddComponent<LoadPage_Lobby>();
		case LoadPageType.LoadPage_Fade:	return go.AddComponent<LoadPage_Fade>();
		case LoadPageType.LoadPage_Effect:	return go.AddComponent<LoadPage_Effect>();
		// LoadPage_Normal and any unlisted page type both get the normal page.
		default:							return go.AddComponent<LoadPage_Normal>();
		}
	}
	#endregion // Process
	
	/// <summary>
	/// Several map types share a scene: EndlessTower and EndlessTowerBoss load the endless tower
	/// scene, and ArenaMinor loads the arena scene. An unlisted type returns an empty name, which
	/// GotoBattle passes on unchanged.
	/// </summary>
	public static string GetBattleSceneName(GDE_MapType _map_type)
	{
		switch(_map_type)
		{
		case GDE_MapType.Scenario:				return SceneNameConst.BATTLE_SCENARIO;
		case GDE_MapType.Arena:					return SceneNameConst.BATTLE_ARENA;
		case GDE_MapType.TeamArena:				return SceneNameConst.BATTLE_TEAM_ARENA;
		case GDE_MapType.Daily:					return SceneNameConst.BATTLE_DAILY;
		case GDE_MapType.DungeonBoss:			return SceneNameConst.BATTLE_DUNGEON_BOSS;
		case GDE_MapType.Expedition:			return SceneNameConst.BATTLE_EXPEDITION;
		case GDE_MapType.SpecialDungeon:		return SceneNameConst.BATTLE_SPECIAL_DUNGEON;
		case GDE_MapType.HeroDungeon:			return SceneNameConst.BATTLE_HERO_DUNGEON;
		case GDE_MapType.Event_HeroDungeon:		return SceneNameConst.BATTLE_EVENT_HERO_DUNGEON;
		// 길드 점령전
		case GDE_MapType.GuildSiege:			return SceneNameConst.BATTLE_GUILD_SIEGE;
		case GDE_MapType.GuildRaid:				return SceneNameConst.BATTLE_GUILDRAID;
		// Endless Tower.
		case GDE_MapType.EndlessTower:			return SceneNameConst.BATTLE_ENDLESSTOWER;
		case GDE_MapType.EndlessTowerBoss:		return SceneNameConst.BATTLE_ENDLESSTOWER;

		case GDE_MapType.ArenaMinor:			return SceneNameConst.BATTLE_ARENA;
		case GDE_MapType.AncientGodRaid:		return SceneNameConst.BATTLE_ANCIENT_DUNGEON;
		case GDE_MapType.ArenaWorld:			return SceneNameConst.BATTLE_WORLD_TEAM_ARENA;
		}

		return string.Empty;
	}
}
