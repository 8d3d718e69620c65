using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI 매니저.
/// 메인 윈도우(WindowType)와 서브 윈도우(SubWindowType)를 열고 닫는다.
/// 윈도우는 MainWindowScene / SubWindowScene 의 씬 이름으로 번들(AssetBundleManager)에서 한번 읽어 두고 다시 쓴다.
/// </summary>
public class UIMgr : MonoBehaviour
{
	static UIMgr _instance = null;

	public static UIMgr Instance
	{
		get
		{
			if (null == _instance)
			{
				GameObject go = new GameObject("UIMgr");
				_instance = go.AddComponent<UIMgr>();
			}
			return _instance;
		}
	}

	// UI 루트 (eUIListRoot 순서)
	public GameObject[] uiListRoot;

	// 현재 전투 핸들
	public object battleHandle;

	// UI 옵션
	public static int option = 0;

	public static event Action<WindowType> eventOpenWindow;
	public static event Action<WindowType> eventCloseWindow;
	public static event Action<SubWindowType> eventOpenSubWindow;
	public static event Action<SubWindowType> eventClosedSubWindow;
	// 로비 위에 첫 메인 윈도우가 열림 / 마지막 메인 윈도우가 닫힘
	public static event Action eventOpenFirstWindow;
	public static event Action eventClosedLastWindow;

	readonly Dictionary<WindowType, MainWindow> _mainWindows = new Dictionary<WindowType, MainWindow>();
	readonly Dictionary<SubWindowType, SubWindow> _subWindows = new Dictionary<SubWindowType, SubWindow>();
	// 열린 순서
	readonly List<MainWindow> _openMainWindows = new List<MainWindow>();
	readonly List<SubWindow> _openSubWindows = new List<SubWindow>();

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);

		uiListRoot = new GameObject[(int)eUIListRoot.Max];
		for (int i = 0; i < uiListRoot.Length; ++i)
		{
			uiListRoot[i] = new GameObject(((eUIListRoot)i).ToString());
			uiListRoot[i].transform.SetParent(transform, false);
		}
	}

	void OnDestroy()
	{
		if (this == _instance)
		{
			_instance = null;
		}
	}

	#region Static Func
	public static void SetActive(GameObject _obj, bool _active)
	{
		if (null != _obj && _obj.activeSelf != _active)
		{
			_obj.SetActive(_active);
		}
	}

	public static void SetActive(Component _comp, bool _active)
	{
		if (null != _comp)
		{
			SetActive(_comp.gameObject, _active);
		}
	}

	public static void SetInteractiveButton(Button _button, bool _interactable)
	{
		if (null != _button)
		{
			_button.interactable = _interactable;
		}
	}

	public static void ApplyOption(int _option)
	{
		option = _option;
		DataStorage.Option_Game.ApplyOption();
	}

	/// <summary>
	/// 메인 윈도우 열기. 이미 열려 있으면 맨 위로 올린다. 처음이면 윈도우 씬을 읽은 뒤 연다.
	/// </summary>
	public static void OpenWindow(WindowType _type)
	{
		Instance.StartCoroutine(Instance.OnProcess_OpenWindow(_type));
	}

	IEnumerator OnProcess_OpenWindow(WindowType _type)
	{
		MainWindow window;
		if (false == _mainWindows.TryGetValue(_type, out window) || null == window)
		{
			GameObject go = null;
			yield return StartCoroutine(OnProcess_LoadWindow(MainWindowScene.GetMainWindowBundleSceneType(_type), MainWindowScene.GetSceneName(_type), eUIListRoot.Window, _go => go = _go));
			window = (null != go) ? go.GetComponentInChildren<MainWindow>(true) : null;
			if (null == window)
			{
				yield break;
			}
			_mainWindows[_type] = window;
		}

		bool isFirst = (0 == _openMainWindows.Count);
		_openMainWindows.Remove(window);
		_openMainWindows.Add(window);

		window.OpenWindow();

		if (isFirst && null != eventOpenFirstWindow)
		{
			eventOpenFirstWindow();
		}
		if (null != eventOpenWindow)
		{
			eventOpenWindow(_type);
		}
	}

	public static void CloseWindow(WindowType _type)
	{
		MainWindow window;
		if (Instance._mainWindows.TryGetValue(_type, out window) && null != window)
		{
			CloseWindow(window);
		}
	}

	public static void OpenSubWindow(SubWindowType _type)
	{
		Instance.StartCoroutine(Instance.OnProcess_OpenSubWindow(_type));
	}

	IEnumerator OnProcess_OpenSubWindow(SubWindowType _type)
	{
		SubWindow window;
		if (false == _subWindows.TryGetValue(_type, out window) || null == window)
		{
			GameObject go = null;
			yield return StartCoroutine(OnProcess_LoadWindow(SubWindowScene.GetSubWindowBundleSceneType(_type), SubWindowScene.GetSceneName(_type), eUIListRoot.SubWindow, _go => go = _go));
			window = (null != go) ? go.GetComponentInChildren<SubWindow>(true) : null;
			if (null == window)
			{
				yield break;
			}
			_subWindows[_type] = window;
		}

		_openSubWindows.Remove(window);
		_openSubWindows.Add(window);

		window.OpenWindow();

		if (null != eventOpenSubWindow)
		{
			eventOpenSubWindow(_type);
		}
	}

	public static void CloseSubWindow(SubWindowType _type)
	{
		SubWindow window;
		if (Instance._subWindows.TryGetValue(_type, out window) && null != window)
		{
			CloseWindow(window);
		}
	}

	/// <summary>
	/// 윈도우 닫기 (WindowUI.CloseWindow 에서도 호출)
	/// </summary>
	public static void CloseWindow(WindowUI _window)
	{
		UIMgr mgr = Instance;

		_window.CloseWindowUI();

		MainWindow main = _window as MainWindow;
		if (null != main && mgr._openMainWindows.Remove(main))
		{
			if (null != eventCloseWindow)
			{
				eventCloseWindow(main.winType);
			}
			if (0 == mgr._openMainWindows.Count && null != eventClosedLastWindow)
			{
				eventClosedLastWindow();
			}
		}

		SubWindow sub = _window as SubWindow;
		if (null != sub && mgr._openSubWindows.Remove(sub))
		{
			if (null != eventClosedSubWindow)
			{
				eventClosedSubWindow(sub.winType);
			}
		}
	}

	/// <summary>
	/// 열린 윈도우를 모두 닫는다 (서브 윈도우 먼저, 나중에 연 것부터).
	/// </summary>
	public static void CloseAllWindow()
	{
		UIMgr mgr = Instance;
		for (int i = mgr._openSubWindows.Count - 1; 0 <= i; --i)
		{
			CloseWindow(mgr._openSubWindows[i]);
		}
		for (int i = mgr._openMainWindows.Count - 1; 0 <= i; --i)
		{
			CloseWindow(mgr._openMainWindows[i]);
		}
	}

	/// <summary>
	/// 클래스로 윈도우 열기 (읽어둔 윈도우 중에서).
	/// </summary>
	public static T OpenWindow<T>() where T : WindowUI
	{
		UIMgr mgr = Instance;
		foreach (KeyValuePair<WindowType, MainWindow> pair in mgr._mainWindows)
		{
			if (pair.Value is T)
			{
				OpenWindow(pair.Key);
				return pair.Value as T;
			}
		}
		foreach (KeyValuePair<SubWindowType, SubWindow> pair in mgr._subWindows)
		{
			if (pair.Value is T)
			{
				OpenSubWindow(pair.Key);
				return pair.Value as T;
			}
		}
		return null;
	}

	#endregion // Static Func

	#region Load
	/// <summary>
	/// 윈도우 씬(번들)을 읽어 그 오브젝트를 윈도우 루트 아래에 둔다 (꺼둔 상태).
	/// </summary>
	IEnumerator OnProcess_LoadWindow(AssetBundleSceneType _scene_type, string _scene_name, eUIListRoot _root, Action<GameObject> _result)
	{
		if (string.IsNullOrEmpty(_scene_name))
		{
			yield break;
		}

		GameObject go = GameContents.instance.GetCache_AssetBundleScene(_scene_name);
		if (null == go)
		{
			yield return StartCoroutine(GameContents.instance.AddAsCache_AssetBundleSceneData(new AssetBundleSceneData(_scene_type, _scene_name)));
			go = GameContents.instance.GetCache_AssetBundleScene(_scene_name);
		}

		if (null == go)
		{
			Debug.LogError("UIMgr: window scene not found '" + _scene_name + "'");
			yield break;
		}

		go.transform.SetParent(uiListRoot[(int)_root].transform, false);
		_result(go);
	}
	#endregion // Load
}
