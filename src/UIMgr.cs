using System;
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
				// AddComponent runs Awake at once, which already sets _instance and builds the
				// roots.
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

	static Dictionary<WindowType, Type> _mainWindowClass;
	static Dictionary<SubWindowType, Type> _subWindowClass;

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);

		// 윈도우 루트 (전투 UI 루트는 전투 UI 가 넣는다)
		uiListRoot = new GameObject[(int)eUIListRoot.Max];
		// Only roots before eUIListRoot.Battle are made here. Slots from Battle up to Max stay
		// null until the battle UI fills them.
		for (int i = 0; i < (int)eUIListRoot.Battle; ++i)
		{
			uiListRoot[i] = new GameObject(((eUIListRoot)i).ToString());
			uiListRoot[i].transform.SetParent(transform, false);
		}
	}

	void OnDestroy()
	{
		// Only the current instance clears the reference, so destroying an older copy leaves a
		// newer one in place.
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

	/// <summary>
	/// Unity's == treats a destroyed component as null, so destroyed components are skipped as
	/// well.
	/// </summary>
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
	/// 메인 윈도우 열기. 이미 열려 있으면 맨 위로 올린다.
	/// </summary>
	public static MainWindow OpenWindow(WindowType _type)
	{
		UIMgr mgr = Instance;
		MainWindow window = mgr.GetMainWindow(_type);
		if (null == window)
		{
			return null;
		}

		// Read before the add, so reopening the only open window (count 1) does not count as
		// first.
		bool isFirst = (0 == mgr._openMainWindows.Count);
		// Remove then Add moves an already-open window to the end, which is the top, so it is
		// never listed twice.
		mgr._openMainWindows.Remove(window);
		mgr._openMainWindows.Add(window);

		// 로비뷰(확장 영역)가 윈도우보다 먼저 바뀐다: 윈도우는 열면서 보이는 영역을 찾는다
		if (null != eventOpenWindow)
		{
			eventOpenWindow(_type);
		}

		window.OpenWindow();

		if (isFirst && null != eventOpenFirstWindow)
		{
			eventOpenFirstWindow();
		}
		return window;
	}

	/// <summary>
	/// 맨 위에 열린 메인 윈도우. 없으면 null.
	/// </summary>
	public MainWindow GetTopMainWindow()
	{
		return 0 < _openMainWindows.Count ? _openMainWindows[_openMainWindows.Count - 1] : null;
	}

	public static void CloseWindow(WindowType _type)
	{
		MainWindow window;
		if (Instance._mainWindows.TryGetValue(_type, out window) && null != window)
		{
			CloseWindow(window);
		}
	}

	public static SubWindow OpenSubWindow(SubWindowType _type)
	{
		UIMgr mgr = Instance;
		SubWindow window = mgr.GetSubWindow(_type);
		if (null == window)
		{
			return null;
		}

		mgr._openSubWindows.Remove(window);
		mgr._openSubWindows.Add(window);

		window.OpenWindow();

		// Unlike main windows, this event fires after the window has opened.
		if (null != eventOpenSubWindow)
		{
			eventOpenSubWindow(_type);
		}
		return window;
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

		// This runs even if the window is not open. The close events fire only when Remove finds
		// the window.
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
		// Loops backwards because each CloseWindow removes its window from this list. With 3 open,
		// it closes indices 2, 1, then 0.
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
		InitWindowClass();
		// Matches the exact type only, checking main windows before sub windows. A subclass of T
		// is not found and gives null.
		foreach (KeyValuePair<WindowType, Type> pair in _mainWindowClass)
		{
			if (typeof(T) == pair.Value)
			{
				return OpenWindow(pair.Key) as T;
			}
		}
		foreach (KeyValuePair<SubWindowType, Type> pair in _subWindowClass)
		{
			if (typeof(T) == pair.Value)
			{
				return OpenSubWindow(pair.Key) as T;
			}
		}
		return null;
	}

	#endregion // Static Func

	#region Load
	public MainWindow GetMainWindow(WindowType _type)
	{
		MainWindow window;
		if (false == _mainWindows.TryGetValue(_type, out window) || null == window)
		{
			InitWindowClass();
			Type windowClass;
			_mainWindowClass.TryGetValue(_type, out windowClass);

			window = LoadWindow(MainWindowScene.GetMainWindowBundleSceneType(_type), MainWindowScene.GetSceneName(_type), windowClass, eUIListRoot.Window) as MainWindow;
			// A failed load stores null, and the null check above makes the next call try again.
			_mainWindows[_type] = window;
		}
		return window;
	}

	public SubWindow GetSubWindow(SubWindowType _type)
	{
		SubWindow window;
		if (false == _subWindows.TryGetValue(_type, out window) || null == window)
		{
			InitWindowClass();
			Type windowClass;
			_subWindowClass.TryGetValue(_type, out windowClass);

			window = LoadWindow(SubWindowScene.GetSubWindowBundleSceneType(_type), SubWindowScene.GetSceneName(_type), windowClass, eUIListRoot.SubWindow) as SubWindow;
			_subWindows[_type] = window;
		}
		return window;
	}

	/// <summary>
	/// 윈도우 씬(번들)의 오브젝트를 윈도우 루트 아래에 둔다 (꺼둔 상태). 씬 오브젝트가 윈도우 스크립트를 가진다.
	/// </summary>
	WindowUI LoadWindow(AssetBundleSceneType _scene_type, string _scene_name, Type _window_class, eUIListRoot _root)
	{
		GameObject go = string.IsNullOrEmpty(_scene_name) ? null : GameContents.instance.GetCache_AssetBundleScene(_scene_type, _scene_name);
		if (null == go || null == _window_class)
		{
			Debug.LogError("UIMgr: window scene not found '" + _scene_name + "'");
			return null;
		}

		go.transform.SetParent(uiListRoot[(int)_root].transform, false);
		return go.GetComponent(_window_class) as WindowUI;
	}

	/// <summary>
	/// 윈도우 타입 -> 윈도우 클래스 (각 클래스의 GetWindowType)
	/// </summary>
	static void InitWindowClass()
	{
		// A non-null _mainWindowClass marks both maps as built, since they are filled together.
		if (null != _mainWindowClass)
		{
			return;
		}

		_mainWindowClass = new Dictionary<WindowType, Type>();
		_subWindowClass = new Dictionary<SubWindowType, Type>();

		foreach (Type type in typeof(UIMgr).Assembly.GetTypes())
		{
			// GetUninitializedObject cannot create an abstract type.
			if (type.IsAbstract)
			{
				continue;
			}

			if (typeof(MainWindow).IsAssignableFrom(type))
			{
				// No constructor or field initializer runs here, so winType must not depend on
				// either.
				MainWindow window = (MainWindow)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				// When two classes report the same type, the first from GetTypes wins, and that
				// order is not guaranteed.
				if (false == _mainWindowClass.ContainsKey(window.winType))
				{
					_mainWindowClass.Add(window.winType, type);
				}
			}
			else if (typeof(SubWindow).IsAssignableFrom(type))
			{
				SubWindow window = (SubWindow)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				if (false == _subWindowClass.ContainsKey(window.winType))
				{
					_subWindowClass.Add(window.winType, type);
				}
			}
		}
	}
	#endregion // Load
}
