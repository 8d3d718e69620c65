#region Define

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion // Define

/// <summary>
/// 로비 확장 영역 - 전투 준비
/// </summary>
public class LobbyExtendArea_ExploreCombatPrepare : LobbyExtendAreaBase
{
	#region Inspector

	public List<LobbyActor_ExplorePrepare> lobbyActorList;

	#endregion // Inspector

	#region Variables

	/// <summary>
	/// Slot data is read from this group when models load; nothing shown here fills it.
	/// </summary>
	private readonly BattleActorDataGroup _actorGroup = new BattleActorDataGroup();

	public float nameBoardScale = 0.8f;				// name board scale
	public float nameBoardPosY = 2.8f;				// name board position y

	/// <summary>
	/// Starts false, and nothing in this class sets it, so clicks are ignored until other code
	/// turns touch on.
	/// </summary>
	public bool isTouch { get; set; }

	#endregion // Variables

	#region Extend UI

	/// <summary>
	/// Gets the type of the extend area.
	/// </summary>
	/// <returns>The extend area type.</returns>
	public override LobbyExtendAreaType GetExtendAreaType()
	{
		return LobbyExtendAreaType.CombatExplorePrepare;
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
		TouchEvent.eventClick += OnClickEvent;
	}

	/// <summary>
	/// Clears the instance.
	/// </summary>
	protected override void ClearInstance()
	{
		TouchEvent.eventClick -= OnClickEvent;
	}

	/// <summary>
	/// 전투 진입
	/// </summary>
	public void OnEnterBattle()
	{
		// Unlike the battle prepare area, this does not wait for loading or remove name boards
		// first.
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

	#region Custom Func

	/// <summary>
	/// Clears the lobby actor.
	/// </summary>
	public void ClearLobbyActor()
	{
		if(lobbyActorList != null)
		{
			int length = lobbyActorList.Count;
			for(int i = 0 ; i < length ; ++i)
			{
				lobbyActorList[i].Clear();
			}
		}
	}

	/// <summary>
	/// Empties the exploration team, so no hero of the last exploration stays in it.
	/// </summary>
	public void ClearBattleTeam()
	{
		BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Exploration, 0, new ulong[0]);
	}

	/// <summary>
	/// Loads the actor synchronously, with no shadow and at unit scale; IsSuitable is passed
	/// straight to InitSync.
	/// </summary>
	private void LoadModel(int _index, bool IsSuitable)
	{
		BattleActorData actorData = _actorGroup.GetActor(_index);
		
		LobbyActor_ExplorePrepare Actor = GetLobbyActor(_index);
		if(null != Actor)
		{
			Actor.useShadow = false;
			// This assumes the slot holds actor data; a null entry would throw here.
			Actor.InitSync(actorData.actorID, actorData.actorLevel, actorData.awakeLevel, actorData.actorSerial, null, true, IsSuitable);
			Actor.SetActorSerial(actorData.actorSerial);
			Actor.LoadNameBoard(nameBoardScale, nameBoardPosY);
			Actor.actorTransform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Unloads the model.
	/// </summary>
	/// <param name="_index">Index.</param>
	private void UnloadModel(int _index)
	{
		LobbyActor_ExplorePrepare actor = GetLobbyActor(_index);
		if (null != actor)
		{
			actor.Clear();
		}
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
	private LobbyActor_ExplorePrepare GetLobbyActor(int _index)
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
		if (!isTouch) return;
		if (TouchEvent.IsPointerOverUI()) return;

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
