#region Define

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion // Define

/// <summary>
/// Lobby.
/// </summary>
public partial class Lobby : MonoBehaviour
{
	#region Variables

	public LobbyScrollCamera	lobbyCamera;				// Lobby Camera
	private bool				_IsCartoonPrologue;			// Lobby Camera Cartoon Prologue protection
	private LobbyScrollEnv		_lobbyEnv;					// Lobby Env
	private bool				_isAutoPopup;
	private int					UpdateCheck;
	private static Dictionary<TutorialTriggerType, List<TutorialData>> _tutorialDatas;	// 발동 조건별 튜토리얼 (한번 읽는다)

	#endregion // Variables

	#region Property

	private LobbyThemeType curThemeType = LobbyThemeType.Default;

	// Lobby Environment.
	public LobbyScrollEnv LobbyEnv
	{
		get
		{
			return _lobbyEnv;
		}
	}

	#endregion // Property

	#region Custom Func
	
	/// <summary>
	/// 픽스 카메라 설정
	/// </summary>
	/// <param name="_is_on">If set to <c>true</c> is on.</param>
	public void SetFixedCamera(bool _is_on)
	{
		if (null != _lobbyEnv)
		{
			_lobbyEnv.SetFixedCamera(_is_on);
		}
	}

	/// <summary>
	/// 카메라 기본 위치로
	/// </summary>
	public void ApplyDefaultPos()
	{
		if (null != _lobbyEnv)
		{
			_lobbyEnv.ApplyDefaultPos();
		}
	}

	/// <summary>
	/// Reflashes the lobby actor list except on eable.
	/// </summary>
	/// <param name="_force_update">If set to <c>true</c> force update.</param>
	public void ReflashLobbyActorListExceptOnEable(bool _force_update)
	{
		if (null != _lobbyEnv)
		{
			_lobbyEnv.ReflashLobbyActorListExceptOnEable(_force_update);
		}
	}

	/// <summary>
	/// 로비의 엑터들을 로드 
	/// </summary>
	public void LoadLobbyActorList(List<BattleActorData> _actor_list)
	{
		if (null != _lobbyEnv)
		{
			_lobbyEnv.LoadLobbyActorList(_actor_list);
		}
	}

	/// <summary>
	/// Ends a lobby visit: the actor slots show the player's own team again.
	/// </summary>
	public void RemoveOtherPlayerEntity()
	{
		ReflashLobbyActorListExceptOnEable(true);
	}

	/// <summary>
	/// Clears the actor slot.
	/// </summary>
	public void ClearActorSlot()
	{
		if (null != _lobbyEnv)
		{
			_lobbyEnv.ClearActorSlot();
		}
	}

	/// <summary>
	/// Gets the lobby actor list.
	/// </summary>
	/// <returns>The lobby actor list.</returns>
	public List<LobbyActor> GetLobbyActorList()
	{
		if (null != _lobbyEnv)
		{
			return _lobbyEnv.lobbyActorList;
		}

		return null;
	}

	#endregion // Custom Func

	#region Call Back
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{
		// Every time the lobby is enabled, the offerwall state is requested and the pending
		// pop-ups are checked again.
		HiveSDKMgr.Instance.GetOfferwallState();

		TryForcedContent();
		UIMgr.eventClosedSubWindow += OnClosedSubWindow;
		UIMgr.eventOpenWindow += OnOpenWindow;
		UIMgr.eventCloseWindow += OnCloseWindow;
		UIMgr.eventClosedLastWindow += OnClosedLastWindow;
		LobbyMgr.eventChangedLobbyTheme += ChangedLobbyTheme;
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable()
	{
		// Auto pop-ups are reset on disable so they are evaluated from scratch when the lobby is
		// next enabled.
		_isAutoPopup = false;
		UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
		UIMgr.eventOpenWindow -= OnOpenWindow;
		UIMgr.eventCloseWindow -= OnCloseWindow;
		UIMgr.eventClosedLastWindow -= OnClosedLastWindow;
		LobbyMgr.eventChangedLobbyTheme -= ChangedLobbyTheme;
	}

	/// <summary>
	/// 로비가 없어질 때 (전투로 갈 때) 보이던 확장 영역도 정리한다: 영역이 붙인 이벤트가 없어진 영역을 부르지 않게.
	/// 로비뷰도 비운다: 다시 온 로비는 창 없이 시작한다
	/// </summary>
	private void OnDestroy()
	{
		ChangeExtendArea(LobbyMgr.Instance.lobbyViewActiveType, null);
		LobbyMgr.Instance.lobbyViewActiveType = null;
	}

	/// <summary>
	/// 메인 윈도우의 타입에 따라 로비뷰의 타입이 정해진다
	/// </summary>
	private void OnOpenWindow(WindowType _type)
	{
		ChangeLobbyView(UIMgr.Instance.GetMainWindow(_type));
	}

	/// <summary>
	/// 위의 메인 윈도우가 닫히면 아래에 열린 윈도우의 로비뷰로 돌아간다
	/// </summary>
	private void OnCloseWindow(WindowType _type)
	{
		MainWindow top = UIMgr.Instance.GetTopMainWindow();
		if (null != top)
			ChangeLobbyView(top);
	}

	private void ChangeLobbyView(MainWindow _window)
	{
		LobbyViewType? prevViewType = LobbyMgr.Instance.lobbyViewActiveType;
		LobbyMgr.Instance.lobbyViewActiveType = _window.GetLobbyViewType();
		ChangeExtendArea(prevViewType, LobbyMgr.Instance.lobbyViewActiveType);
	}

	/// <summary>
	/// 마지막 메인 윈도우가 닫히면 로비뷰는 기본 위치로 돌아온다
	/// </summary>
	private void OnClosedLastWindow()
	{
		ChangeExtendArea(LobbyMgr.Instance.lobbyViewActiveType, null);
		LobbyMgr.Instance.lobbyViewActiveType = null;
		ApplyDefaultPos();
		LobbyMgr.Instance.MoveLobbyView();
	}

	/// <summary>
	/// 로비뷰와 같은 이름의 확장 영역이 보인다 (이전 로비뷰의 영역은 정리 후 숨긴다)
	/// </summary>
	private void ChangeExtendArea(LobbyViewType? _prev_type, LobbyViewType? _next_type)
	{
		if (_prev_type == _next_type)
			return;

		foreach (LobbyExtendAreaBase area in GetComponentsInChildren<LobbyExtendAreaBase>(true))
		{
			string areaType = area.GetExtendAreaType().ToString();
			if (areaType == _prev_type.ToString())
			{
				area.Clear();
				area.gameObject.SetActive(false);
			}
			else if (areaType == _next_type.ToString())
			{
				area.gameObject.SetActive(true);
				area.Init();
			}
		}
	}

	private void ChangedLobbyTheme(LobbyThemeType _theme)
	{
		int nextThemeType = DataStorage.Option_Game.LoadLobbyThemeType();
		// The theme reloads only when the stored type differs from the current one, followed by a
		// forced actor refresh.
		if((int)curThemeType != nextThemeType)
		{
			LoadLobbyTheme();
			ReflashLobbyActorListExceptOnEable(true);
		}
	}

	/// <summary>
	/// 강제 컨텐츠 알리미가 필요한 부분을 체크 후 팝업
	/// </summary>
	private void TryForcedContent()
	{
		// Pop-ups are tried in a fixed priority; the first three stop the chain when shown, while
		// the last two both run.
		if (!Helper_Account.CheckAutoPopupPrevTutorial()) return;

		// 1순위 원정
		if (TryForcedContent_Expedition()) return;

		// 2순위 튜토리얼
		if (TryForcedContent_Tutorial()) return;

		// 3순위 일일 미션 클리어
		if (TryForcedContent_MissionClear()) return;

		// 4순위 탐색 끝난 이벤트 던전
		LoadProcessingExplore();

		// 5순위 일일 룬 보급 받기
		LoadRewardRuneClear();
	}

	/// <summary>
	/// 로비 테마 환경을 읽는다.
	/// </summary>
	private void Start()
	{
		LoadLobbyTheme();
	}

	/// <summary>
	/// 저장된 테마의 로비 환경 (로비 환경 번들)
	/// </summary>
	private void LoadLobbyTheme()
	{
		if (null != _lobbyEnv)
		{
			_lobbyEnv.Clear();
			Destroy(_lobbyEnv.gameObject);
			_lobbyEnv = null;
		}

		curThemeType = (LobbyThemeType)GetCurVersionThemeType();

		GameObject envObj = AssetBundleManager.LoadAsGameObject(AssetBundlePath.ENV_LOBBY + "/" + curThemeType);
		if (null != envObj)
		{
			_lobbyEnv = envObj.GetComponent<LobbyScrollEnv>();
			_lobbyEnv.Init(this);
		}
	}

	/// <summary>
	/// 자동 팝업이 닫히면 다음 순위 팝업
	/// </summary>
	private void OnClosedSubWindow(SubWindowType _type)
	{
		if (_isAutoPopup)
		{
			_isAutoPopup = false;
			TryForcedContent();
		}
	}

	// 진행 중인 원정은 원정 창에서 이어한다
	private bool TryForcedContent_Expedition()
	{
		BattleHandle_Expedition handle = (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
		if (false == handle.IsPlayingExpeditionState())
			return false;

		UIMgr.OpenWindow(WindowType.expedition);
		return true;
	}

	// 로그인 튜토리얼 중 계정이 아직 하지 않은 첫 튜토리얼을 튜토리얼 창(튜토리얼 씬)으로 진행
	private bool TryForcedContent_Tutorial()
	{
		if (null == _tutorialDatas)
			_tutorialDatas = TutorialDataLoader.Load();

		List<TutorialData> list;
		TutorialData data = _tutorialDatas.TryGetValue(TutorialTriggerType.Login, out list)
			? list.Find(_data => !_data.IsFinished && !Account.TUTORIAL.Contains(_data.ID)) : null;
		if (null == data)
			return false;

		TutorialWindow window = GameContents.instance.GetCache_AssetBundleScene(AssetBundleSceneType.Tutorial, "windowTutorial").GetComponent<TutorialWindow>();
		window.SetTutorialData(data);
		window.OpenWindow();
		return true;
	}

	// 받아둔 미션 클리어 정보가 있으면 클리어 창
	private bool TryForcedContent_MissionClear()
	{
		return TryAutoPopup(null != SubWindow_MissionClear.info, SubWindowType.missionClear);
	}

	// 탐색 완료 보상 창은 보상 응답이 연다
	private void LoadProcessingExplore()
	{
	}

	// 보급 받은 룬이 있으면 룬 장착 창
	private void LoadRewardRuneClear()
	{
		TryAutoPopup(RuneRewardEquip.IsShow && 0 < RuneRewardEquip.RuneEquipData.Count, SubWindowType.rewardRuneEquip);
	}

	private bool TryAutoPopup(bool _is_show, SubWindowType _type)
	{
		if (_is_show)
		{
			_isAutoPopup = true;
			UIMgr.OpenSubWindow(_type);
		}
		return _is_show;
	}

	private int GetCurVersionThemeType()
	{
		string appStorageTheme	= DataStorage.Option_Game.LoadLobbyThemeVersion();
		// The stored theme type is used only when the saved theme version string is exactly
		// "2.0.9"; any other or empty value falls back to type 0.
		if (false == string.IsNullOrEmpty(appStorageTheme) && 0 == appStorageTheme.CompareTo("2.0.9"))	// "2.0.9"==appStorageTheme
		{
			return DataStorage.Option_Game.LoadLobbyThemeType();
		}

		return 0;
	}
	#endregion // Call Back

}
