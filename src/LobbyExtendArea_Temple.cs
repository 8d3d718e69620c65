#region Define

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion // Define

/// <summary>
/// 로비에서 표시되는 확장 카메라 - 신전
/// </summary>
public class LobbyExtendArea_Temple : LobbyExtendAreaBase
{
	#region Variables

	/// <summary>
	/// Update drives this machine only while a temple controller is set.
	/// </summary>
	private readonly FiniteStateMachine<LobbyExtendArea_Temple> _FSM = new FiniteStateMachine<LobbyExtendArea_Temple>();

	// Gacha Sequence Eevnt
	public static event Action<GachaState> eventCachaSequenceEvent = null;

	// Gacha State.
	public GachaState gachaState { get; set; }

	// Temple controller instance.
	public LobbyTempleController templeController { get; private set; }

	// Temple Lobby Camera
	private Camera _templeCamera = null;

	// Summon Camera Pos.
	private Vector3 _cameraPos = Vector3.zero;
	/// <summary>
	/// Camera X offsets: idle sits at -1.8, and summoning moves to 0.
	/// </summary>
	private float CACHA_IDLE_CAMERA_OFFSET		= -1.8f;
	private float CACHA_START_CAMERA_OFFSET		= 0;
	private float CACHA_ANI_OFFSET				= 0.2f;

	private IEnumerator		_gachaProcess	= null;				// Gacha Process.
	/// <summary>
	/// When this is false, the Finish and Continue moves keep the current camera X and only set Z.
	/// </summary>
	public	bool			SetIsEndMoveCamera { set { _IsEndMoveCamera = value; } }
	private bool			_IsEndMoveCamera = true;

	#endregion // Variables

	#region Extend UI

	/// <summary>
	/// Gets the type of the extend area.
	/// </summary>
	/// <returns>The extend area type.</returns>
	public override LobbyExtendAreaType GetExtendAreaType()
	{
		return LobbyExtendAreaType.Temple;
	}

	/// <summary>
	/// 신전은 씬에 놓인 오브젝트만 쓰고 따로 읽는 환경이 없다.
	/// </summary>
	protected override void LoadEnvironment(out GameObject _env_instance)
	{
		_env_instance = null;
	}

	/// <summary>
	/// 영역 아래의 신전 컨트롤러와 그 카메라를 잡고 대기 상태로 둔다.
	/// </summary>
	protected override void InitInstance()
	{
		templeController = GetComponentInChildren<LobbyTempleController>(true);
		if (null == templeController) return;

		_templeCamera = templeController.TempleLobbyCamera;
		if (null != _templeCamera)
		{
			_cameraPos = _templeCamera.transform.localPosition;
		}

		_FSM.Configure(this, LobbyTempleFSM_Idle.Instance);
		templeController.ApplyIdle();
		SetIdleCameraPos();
	}

	/// <summary>
	/// Clears the instance.
	/// </summary>
	protected override void ClearInstance()
	{
		// 전투 캐릭터 제거.
		UnloadActor();

		// 문 애니메이션 등등. 초기화
		templeController = null;
		_templeCamera = null;

		// Changing to the null state also fires the sequence event and stops any running camera
		// coroutine.
		ChangeState(null);
	}
	
	/// <summary>
	/// Applies the idle.
	/// </summary>
	public void ApplyIdle()
	{
		if (null == templeController) return;

		// Only one camera or skip process runs at a time; a request made while another is running
		// is dropped rather than queued.
		if (_gachaProcess == null)
		{
			_gachaProcess = Process_MoveCamera(LobbyTempleFSM_Idle.Instance);
			StartCoroutine(_gachaProcess);
		}
	}

	/// <summary>
	/// Applies the cacha.
	/// </summary>
	public void ApplyCacha()
	{
		if (null == templeController) return;

		if (_gachaProcess == null)
		{
			_gachaProcess = Process_MoveCamera(LobbyTempleFSM_Cacha.Instance);
			StartCoroutine(_gachaProcess);
		}
	}

	/// <summary>
	/// Apply Gacha Finish
	/// </summary>
	public void ApplyFinish()
	{
		if (null == templeController) return;

		if (_gachaProcess == null)
		{
			_gachaProcess = Process_MoveCamera(LobbyTempleFSM_Finish.Instance);
			StartCoroutine(_gachaProcess);
		}
	}

	/// <summary>
	/// Apply Gacha Continue.
	/// </summary>
	public void ApplyContinue()
	{
		if (null == templeController) return;

		if (_gachaProcess == null)
		{
			_gachaProcess = Process_MoveCamera(LobbyTempleFSM_Continue.Instance);
			StartCoroutine(_gachaProcess);
		}
	}

	/// <summary>
	/// Applies the Skip.
	/// </summary>
	public void ApplySkip()
	{
		if (null == templeController) return;

		if (_gachaProcess == null)
		{
			_gachaProcess = Process_Skip();
			StartCoroutine(_gachaProcess);
		}
	}

	/// <summary>
	/// Sets the actor.
	/// </summary>
	/// <param name="_actor_script">Actor script.</param>
	public void LoadActor(GDS_ClientDefine.GDS_Actor _actor_script)
	{
		if (null != templeController)
		{
			templeController.LoadActor(_actor_script);
		}
	}

	/// <summary>
	/// Unloads the actor.
	/// </summary>
	public void UnloadActor()
	{
		if (null != templeController)
		{
			templeController.UnloadActor();
		}
	}

	public void ChangeState(FSMState<LobbyExtendArea_Temple> _state)
	{
		_FSM.ChangeState(_state);

		if (eventCachaSequenceEvent != null) eventCachaSequenceEvent(gachaState);

		// 완전히 끝났을 경우 Sequence 프로세스 초기화.
		if (_gachaProcess != null)
		{
			StopCoroutine(_gachaProcess);
			_gachaProcess = null;
		}
	}

	/// <summary>
	/// Call this function.
	/// </summary>
	private void Update()
	{
		if (null == templeController) return;

		_FSM.Update(Time.deltaTime);
	}
	
	/// <summary>
	/// Raises the move camera event.
	/// </summary>
	/// <param name="_state">State.</param>
	private IEnumerator Process_MoveCamera(FSMState<LobbyExtendArea_Temple> _state)
	{
		if (null != _templeCamera)
		{
			// ready timer.			
			Vector3 _start = _templeCamera.transform.localPosition;
			// Z always snaps to the stored summon camera position, while Y keeps its current
			// value.
			_start.z = _cameraPos.z;

			Vector3 _goal = _start;
			float _ani_time = 0;

			if (_state == LobbyTempleFSM_Idle.Instance)
			{
				_goal.x = CACHA_IDLE_CAMERA_OFFSET;
			}
			else if (_state == LobbyTempleFSM_Finish.Instance || _state == LobbyTempleFSM_Continue.Instance)
			{
				if (_IsEndMoveCamera) _goal.x = CACHA_IDLE_CAMERA_OFFSET;
			}
			else if (_state == LobbyTempleFSM_Cacha.Instance)
			{
				_goal.x = CACHA_START_CAMERA_OFFSET;
			}

			float _facter = 0.0f;
			while (_facter < 1.0f)
			{
				// Progress rises at twice the unscaled frame time, so the move takes about 0.5 s
				// even when the game is paused or slowed. For example, at 60 fps each frame adds
				// about 0.033.
				_facter += Time.unscaledDeltaTime * 2.0f;
				_facter = Mathf.Clamp01(_facter);

				float _new_value = ExtendMath.spring(0.0f, 1.0f, _facter);
				_templeCamera.transform.localPosition = ExtendMath.Lerp(_start, _goal, _new_value);

				yield return null;
			}

			// The state changes only after the camera move ends, and it is skipped when there is
			// no temple camera.
			ChangeState(_state);
		}
	}

	/// <summary>
	/// 스킵했을 때 돌아오는 호출 펑션.
	/// </summary>
	private IEnumerator Process_Skip()
	{
		// The wait of 1.3 s happens before polling starts, so a stale end check is not read at the
		// very start of the skip.
		yield return new WaitForSeconds(1.3f);
	
		// 현재 애니메이션이 종료 상태인지..
		while (true)
		{
			// This loop has no timeout, so it waits for as long as the animation keeps playing.
			if (templeController.IsAnimationEnd()) break;

			yield return null;
		}

		yield return null;

		// 상태머신도 끝난 상태로.
		ChangeState(LobbyTempleFSM_Finish.Instance);
		// After a skip the camera X snaps straight to the idle offset with no easing.
		SetIdleCameraPos();
	}

	/// <summary>
	/// sets the idle camera position.
	/// </summary>
	private void SetIdleCameraPos()
	{
		if (null != _templeCamera)
		{
			_templeCamera.transform.localPosition = new Vector3(CACHA_IDLE_CAMERA_OFFSET, _templeCamera.transform.localPosition.y, _templeCamera.transform.localPosition.z);
		}
	}

	#endregion // Extend UI
}
