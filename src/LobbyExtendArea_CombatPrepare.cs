#region Define

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion // Define

/// <summary>
/// 로비 확장 영역 - 전투 준비
/// </summary>
public partial class LobbyExtendArea_CombatPrepare : LobbyExtendAreaBase
{
	#region Inspector

	/// <summary>
	/// Counts pending asynchronous actor loads; any non-zero value makes IsAsyncLoading report
	/// true, and the load coroutine waits until it returns to zero.
	/// </summary>
	public int AsyncLoadRequestCount = 0;	// Async Load Count
	public Transform orgActorPosGroup;		// Org Actor Position Group.

	[SerializeField]
	public ContentData pveContent;

	[SerializeField]
	public ContentData pvpContent;

	public List<LobbyActor_PrepareBattle> lobbyActorList;
	public List<Transform> fieldPosList;
	public List<LobbyActor> ReLoad_lobbyActorList = new List<LobbyActor>();

	/// The Lobby Actor Form Pos
	public List<Vector3> LobbyActorPos = new List<Vector3>();

	/// The Lobby Actor Swap Success
	public Dictionary<int, LobbyActor_PrepareBattle> SwapSuccess = new Dictionary<int, LobbyActor_PrepareBattle>();

	/// <summary>
	/// The content data.
	/// </summary>
	[Serializable]
	public struct ContentData
	{
		public Camera camera;			// Camera
		public Transform groupPos;		// Group Pos

		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset()
		{
			if (null != camera) camera.gameObject.SetActive(false);
		}
	}

	#endregion // Inspector

	#region Variables

	private readonly BattleActorDataGroup _actorGroup = new BattleActorDataGroup();

	// This entrance is Deployment ?
	private bool _isDeploy = false;
	/// <summary>
	/// Setting deploy mode also sets touch input to the same value, so leaving deploy mode turns
	/// click handling off.
	/// </summary>
	public bool isDeploy
	{
		get
		{
			return _isDeploy;
		}

		set
		{
			_isDeploy = value;
			isTouch = value;
		}
	}

	// Touch event ?
	public bool isTouch { get; set; }

	// Clear Instance ?
	private bool _isClearInstance = false;

	// State loop count.
	private int Sequencer = 0;

	// Load Coroutine running ?
	private bool _LoadCoroutineRunning = false;

	private IEnumerator _processDelayTime = null;			// Delay time.
	private bool _isActiveMsgBox = false;

	public float nameBoardScale = 0.8f;				// name board scale
	public float nameBoardPosY = 2.8f;				// name board position y

	#endregion // Variables

	#region Extend UI

	/// <summary>
	/// Determines whether actors are still being loaded.
	/// </summary>
	/// <returns><c>true</c> if loading; otherwise, <c>false</c>.</returns>
	public bool IsAsyncLoading()
	{
		// Loading counts as in progress while any async request is pending or the load coroutine
		// has not finished, and entering battle is refused during that time.
		return (AsyncLoadRequestCount != 0 || _LoadCoroutineRunning);
	}

	/// <summary>
	/// Gets the type of the extend area.
	/// </summary>
	/// <returns>The extend area type.</returns>
	public override LobbyExtendAreaType GetExtendAreaType()
	{
		return LobbyExtendAreaType.CombatPrepare;
	}

	/// <summary>
	/// 이 영역은 씬에 놓인 오브젝트만 쓰고 따로 읽는 환경이 없다.
	/// </summary>
	protected override void LoadEnvironment(out GameObject _env_instance)
	{
		_env_instance = null;
	}

	/// <summary>
	/// Init instance.
	/// </summary>
	protected override void InitInstance()
	{
		_isClearInstance = false;

		TouchEvent.eventClick += OnClickEvent;
		BattleTeamMgr.eventReloadDeployTeam += OnReloadDeployTeam;
		BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
		MessageBox.eventMessageBoxActive += OnMessageBoxActive;
	}

	/// <summary>
	/// Clears the instance.
	/// </summary>
	protected override void ClearInstance()
	{
		// Coroutines stop before the clear flag is set, so a running load coroutine never resumes
		// against actors that have already been cleared.
		StopAllCoroutines();

		_isClearInstance = true;

		ClearLobbyActor();

		TouchEvent.eventClick -= OnClickEvent;
		BattleTeamMgr.eventReloadDeployTeam -= OnReloadDeployTeam;
		BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
		MessageBox.eventMessageBoxActive -= OnMessageBoxActive;
	}

	/// <summary>
	/// Inits the content.
	/// </summary>
	/// <param name="_env_bundle_type">Env bundle type.</param>
	private void InitContent(AssetBundleType _env_bundle_type)
	{
		// 리셋
		ResetContentData();

		// 환경에 맞게 데이타를 얻어온다.
		ContentData content = GetContentData(_env_bundle_type);

		// 갱신
		cameraTarget = content.camera;
		if (null != cameraTarget)
		{
			cameraTarget.gameObject.SetActive(true);
		}

		if (null != orgActorPosGroup)
		{
			// This assumes the selected content has a groupPos assigned; only the camera is
			// null-checked.
			orgActorPosGroup.localPosition = content.groupPos.localPosition;
		}
	}

	/// <summary>
	/// Resets the content data.
	/// </summary>
	private void ResetContentData()
	{
		pveContent.Reset();
		pvpContent.Reset();
	}

	/// <summary>
	/// Gets the environment data.
	/// </summary>
	/// <returns>The content data.</returns>
	/// <param name="_env_bundle_type">Env bundle type.</param>
	private ContentData GetContentData(AssetBundleType _env_bundle_type)
	{
		// Every environment bundle type currently resolves to the PvE content, and the PvP content
		// is only ever reset.
		switch (_env_bundle_type)
		{
		// default
		default:		return pveContent;
		}
	}

	/// <summary>
	/// 전투 진입
	/// </summary>
	public void OnEnterBattle()
	{
		if (IsAsyncLoading())
		{
			return;
		}

		// 네임보드 제거
		UnloadAllNameBoard();

		ChangeLobbyActorState(LobbyActorFSM_EnterBattle.Instance);
	}	

	/// <summary>
	/// 모든 네임보드 제거
	/// </summary>
	public void UnloadAllNameBoard()
	{
		if(lobbyActorList != null)
		{
			int length = lobbyActorList.Count;
			for(int i = 0 ; i < length ; ++i)
			{
				lobbyActorList[i].UnloadNameBoard();
			}
		}
	}

	#endregion // Extend UI

	#region Call Back

	/// <summary>
	/// Changeds the battle team member.
	/// </summary>
	/// <param name="_team_type">Team type.</param>
	private void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		LoadBattltTeamActor();
	}

	/// <summary>
	/// Changeds the battle team index.
	/// </summary>
	/// <param name="_team_type">Team type.</param>
	/// <param name="_team_index">Team index.</param>
	private void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _team_index)
	{
		LoadBattltTeamActor();
	}

	/// <summary>
	/// Raises the message box active event.
	/// </summary>
	/// <param name="_isActive">If set to <c>true</c> is active.</param>
	private void OnMessageBoxActive(bool _isActive)
	{
		// Message box events are ignored once the area has been cleared, so no delay coroutine
		// starts on a torn-down instance.
		if (_isClearInstance) return;

		if (isDeploy)
		{
			_isActiveMsgBox = _isActive;

			// Only one delay coroutine runs at a time; later events in the same frame just
			// overwrite the flag, and the last value wins.
			if (_processDelayTime == null)
			{
				_processDelayTime = OnProcess_DelayTime();
				StartCoroutine(_processDelayTime);
			}
		}
	}

	#endregion // Call Back

	#region Custom Func

	/// <summary>
	/// Raises the process delay time event.
	/// </summary>
	private IEnumerator OnProcess_DelayTime()
	{
		// 한프레임 대기.
		yield return null;

		// 갱신
		isTouch = _isActiveMsgBox ? false : true;
		_processDelayTime = null;
	}

	/// <summary>
	/// Lo the ad battle team actor.
	/// </summary>
	/// <returns>The ad battle team actor.</returns>
	private IEnumerator ILoadBattltTeamActor()
	{
		// The current team in battle form.
		BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
		if (team != null)
			team.CopyToBattleActorDataGroup(_actorGroup);
		else
			_actorGroup.Clear();

		// Slots the team fills are loaded when not already present, with a yield after each filled
		// slot to spread the loading across frames; the other slots are unloaded with no yield.
		int slot_count = (null != lobbyActorList) ? lobbyActorList.Count : 0;
		for (int i = 0; i < slot_count; ++i)
		{
			if ((i < _actorGroup.slotCount) && _actorGroup.GetActor(i).IsValidActor())
			{
				// 이미 로드된 엑터인지 검색한다.
				if (FindLobbyActor(_actorGroup.GetActor(i)) == -1)
				{
					LoadModel(i);
				}

				// 다음 프레임 대기.
				yield return null;
			}
			else
			{
				UnloadModel(i);
			}
		}

		ChangeLobbyActorState(LobbyActorFSM_Idle.Instance);

		// OnClearInstance()가 불렸을 때는 검색 Coroutine이 실행된 상태이기 때문에 AsyncLoadRequestCount가 0이 아닐 수 있다.
		if (!_isClearInstance)
		{
			// The counter is clamped at zero first, so a negative value cannot hold the wait loop
			// open.
			AsyncLoadRequestCount = Mathf.Max(0, AsyncLoadRequestCount);

			while (0 < AsyncLoadRequestCount)
			{
				yield return null;
			}
		}

		_LoadCoroutineRunning = false;
	}

	/// <summary>
	/// Loads the current team's actors into their slots (restarting a load under way).
	/// </summary>
	public void LoadBattltTeamActor()
	{
		if (null != _processLoadTeam)
		{
			StopCoroutine(_processLoadTeam);
		}

		_LoadCoroutineRunning = true;
		_processLoadTeam = ILoadBattltTeamActor();
		StartCoroutine(_processLoadTeam);
	}

	private IEnumerator _processLoadTeam = null;

	/// <summary>
	/// Loads the team member of the slot into its lobby actor at the slot's field position.
	/// </summary>
	private void LoadModel(int _index)
	{
		LobbyActor_PrepareBattle actor = GetLobbyActor(_index);
		if (null == actor || _index >= _actorGroup.slotCount)
			return;

		BattleActorData data = _actorGroup.GetActor(_index);
		actor.PosIndex = _index;
		if (null != fieldPosList && _index < fieldPosList.Count && null != fieldPosList[_index])
		{
			actor.transform.position = fieldPosList[_index].position;
		}

		++AsyncLoadRequestCount;
		actor.Init(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(data.actorID), data.actorLevel, data.awakeLevel, data.actorSerial, OnActorModelLoadComplete);
		actor.LoadNameBoard(nameBoardScale, nameBoardPosY, data.awakeLevel);
	}

	/// <summary>
	/// A finished load lowers the request count; a failed one is queued for reload.
	/// </summary>
	private void OnActorModelLoadComplete(LobbyActor _actor)
	{
		--AsyncLoadRequestCount;

		if (_actor.TryReLoad && !ReLoad_lobbyActorList.Contains(_actor))
		{
			ReLoad_lobbyActorList.Add(_actor);
		}
	}

	/// <summary>
	/// The deployed team was reloaded.
	/// </summary>
	private void OnReloadDeployTeam()
	{
		LoadBattltTeamActor();
	}

	/// <summary>
	/// Finds the lobby actor.
	/// </summary>
	/// <returns>The lobby actor.</returns>
	/// <param name="_data">Data.</param>
	private int FindLobbyActor(BattleActorData _data)
	{
		int length = _actorGroup.slotCount;
		for (int i = 0; i < length; ++i)
		{
			LobbyActor_PrepareBattle actor = GetLobbyActor(i);
			// A loaded actor matches only on the same ID, level and serial, so a level change
			// counts as a different actor and gets reloaded.
			if ((actor != null) && actor.IsLoaded() && actor.IsSameActor(_data.actorID, _data.actorLevel, _data.actorSerial))
			{
				return actor.PosIndex;
			}
		}

		// A result of -1 means no loaded slot holds this actor.
		return -1;
	}

	/// <summary>
	/// Clears the lobby actor.
	/// </summary>
	public void ClearLobbyActor()
	{
		StopAllCoroutines();

		_LoadCoroutineRunning = false;

		if(lobbyActorList != null)
		{
			int length = lobbyActorList.Count;
			for(int i = 0 ; i < length ; ++i)
			{
				if (null != lobbyActorList[i])
				{
					// Swapする直前、EMPTYの状態でReloadされた場合
					if (SwapSuccess.Count > i)
					{
						// Indexing assumes keys 0 to Count-1 are all present, so a missing key
						// would throw.
						if (SwapSuccess[i] == null)
						{
							// 引き続きFormのユニットを表示する
							lobbyActorList[i].Clear();
						}
					}
					else
					{
						lobbyActorList[i].Clear();
					}
				}
			}
		}
	}

	/// <summary>
	/// Unloads the model.
	/// </summary>
	/// <param name="_index">Index.</param>
	private void UnloadModel(int _index)
	{
		LobbyActor_PrepareBattle actor = GetLobbyActor(_index);
		if (null != actor)
		{
			actor.Clear();
		}
	}

	/// <summary>
	/// Reload Actor Check
	/// </summary>
	private void TryReloadLoadActor()
	{
		for (int i = 0; i < ReLoad_lobbyActorList.Count; i++)
		{
			// Each queued actor reloads into its own position index, and the queue is emptied
			// afterwards so none loads twice.
			LoadModel(ReLoad_lobbyActorList[i].PosIndex);
		}
		ReLoad_lobbyActorList.Clear();
	}

	/// <summary>
	/// Changes the state of the lobby actor.
	/// </summary>
	/// <param name="_state">State.</param>
	private void ChangeLobbyActorState(FSMState<LobbyActor> _state)
	{
		if(lobbyActorList != null)
		{
			int length = lobbyActorList.Count;
			for(int i = 0 ; i < length ; ++i)
			{
				lobbyActorList[i].ChangeState(_state);
			}
		}
	}

	/// <summary>
	/// Gets the lobby actor.
	/// </summary>
	/// <returns>The lobby actor.</returns>
	/// <param name="_index">Index.</param>
	private LobbyActor_PrepareBattle GetLobbyActor(int _index)
	{
		if(lobbyActorList != null)
		{
			if(_index >= 0 && _index < lobbyActorList.Count)
			{
				return lobbyActorList[_index];
			}
		}

		return null;
	}

	/// <summary>
	/// Raises the click event event.
	/// </summary>
	/// <param name="_id">Identifier.</param>
	/// <param name="_curX">Current x.</param>
	/// <param name="_curY">Current y.</param>
	private void OnClickEvent(int _id, float _curX, float _curY)
	{
		// Clicks are dropped in order: when touch is off, when the pointer is over UI, or when
		// there is no camera to cast the ray from.
		if (!isTouch) return;
		if (TouchEvent.IsPointerOverUI()) return;
		if (null == cameraTarget) return;

		// 카메라의 모델러 오브젝트들과 충돌 했는지 체크.
		Ray ray = cameraTarget.ScreenPointToRay(new Vector3(_curX, _curY, 0));
		RaycastHit hit;

		if (Physics.Raycast(ray, out hit))
		{
			GameObject target = hit.collider.gameObject;
			if (null != target && lobbyActorList != null)
			{
				int length = lobbyActorList.Count;
				for(int i = 0 ; i < length ; ++i)
				{
					// Only a hit on an actor's model target object counts, and the first match
					// handles the click.
					if (target == lobbyActorList[i].modelTarget)
					{
						lobbyActorList[i].TryClickAction();
						return;
					}
				}
			}
		}
	}

	#endregion // Custom Func
}
