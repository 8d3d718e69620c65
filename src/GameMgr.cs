using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임 매니저.
/// ESC(뒤로가기) 처리 스택, 씬 전환 알림, 재시작/종료.
/// </summary>
public class GameMgr : MonoBehaviour
{
	// ESC 키 검사 여부 (메시지 박스가 끈다)
	public static bool checkEscapeKey = true;

	// 마지막에 넣은 함수가 ESC 를 받는다
	static readonly List<Action> _escapeFuncList = new List<Action>();

	static bool _isChangingScene = false;

	static GameMgr _instance = null;

	void Awake()
	{
		// 첫 씬을 다시 읽어도 하나만 둔다
		if (null != _instance && this != _instance)
		{
			Destroy(gameObject);
			return;
		}

		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (checkEscapeKey && Input.GetKeyDown(KeyCode.Escape))
		{
			OnEscapeFunc();
		}
	}

	#region Escape
	public static void PushEscapeFunc(Action _func)
	{
		if (null != _func && false == _escapeFuncList.Contains(_func))
		{
			_escapeFuncList.Add(_func);
		}
	}

	public static void PopEscapeFunc(Action _func)
	{
		_escapeFuncList.Remove(_func);
	}

	/// <summary>
	/// 맨 위 함수 실행, 없으면 종료 확인.
	/// </summary>
	public static void OnEscapeFunc()
	{
		if (_isChangingScene)
		{
			return;
		}

		if (0 < _escapeFuncList.Count)
		{
			_escapeFuncList[_escapeFuncList.Count - 1]();
		}
		else
		{
			QuitGameAsk();
		}
	}
	#endregion // Escape

	#region Scene
	public static void OnChangeScene_Begin()
	{
		_isChangingScene = true;
		ObjectPoolMgr.ClearObjectPool();
	}

	public static void OnChangeScene_End()
	{
		_isChangingScene = false;
	}
	#endregion // Scene

	#region Restart & Quit
	/// <summary>
	/// 알림 후 강제 재시작.
	/// </summary>
	public static void RestartGameForce(string _title, string _msg = null)
	{
		string msg = (null == _msg) ? _title : _msg;
		string title = (null == _msg) ? string.Empty : _title;

		Debug.LogWarning("RestartGameForce: " + msg);

		SystemMessageManager.Instance.ShowMessageBox(msg, title, _is_ok => LoadScene.GotoRestart(), SystemMessageManager.EMessageBoxTpye.OK);
	}

	// 종료 확인 창
	public static void QuitGameAsk()
	{
		UIMgr.OpenSubWindow(SubWindowType.gamequit);
	}

	// 확인 없이 종료
	public static void TryQuit()
	{
		DoQuit();
	}

	public static void DoQuit()
	{
		GameSupport.GameQuit();
	}
	#endregion // Restart & Quit
}
