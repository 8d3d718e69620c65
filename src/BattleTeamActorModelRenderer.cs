/*
 * Shows 3D models of the current battle team in a fixed row of model slots and lets the player tap
 * them. Init turns the camera on and loads the models, and Clear unloads them and turns the camera
 * off. While the component is enabled, each reload, member-change or index-change event from
 * BattleTeamMgr reloads every slot. Slot i always shows member i of the current team. A tap is
 * raycast from the main camera and passed to the actor whose model was hit.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class BattleTeamActorModelRenderer : MonoBehaviour
{
	public Transform curCarmeraTransform;
	public List<LobbyActor_PrepareBattle> lobbyActorList;
	public List<Transform> fieldPosList;

	public float nameBoardScale = 0.8f;
	public float nameBoardPosY = 2.8f;

	/// <summary>
	/// OnClickEvent ignores every tap while this is false; outside code can only set it, not read
	/// it.
	/// </summary>
	private bool _isTouch = false;
	public bool isTouch { set { _isTouch = value; } }

	private BattleActorDataGroup _actorGroup = new BattleActorDataGroup();

	public void Init()
	{
		if (null != curCarmeraTransform) curCarmeraTransform.gameObject.SetActive(true);
		LoadBattltTeamActor();
	}

	public void Clear()
	{
		ClearLobbyActor();
		if (null != curCarmeraTransform) curCarmeraTransform.gameObject.SetActive(false);
	}

	public void OnEnterBattle()
	{
		ChangeLobbyActorState(LobbyActorFSM_EnterBattle.Instance);
	}

	public void UnloadAllNameBoard()
	{
		if (null != lobbyActorList)
		{
			int count = lobbyActorList.Count;
			for (int i = 0; i < count; i++)
			{
				lobbyActorList[i].UnloadNameBoard();
			}
		}
	}

	private void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		LoadBattltTeamActor();
	}

	private void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _index = 0)
	{
		LoadBattltTeamActor();
	}

	private void UnloadModel(int _index)
	{
		LobbyActor_PrepareBattle lobby_actor = GetLobbyActor(_index);
		if (null != lobby_actor)
		{
			lobby_actor.Clear();
		}
	}

	private void ChangeLobbyActorState(FSMState<LobbyActor> _state)
	{
		if (null != lobbyActorList)
		{
			int count = lobbyActorList.Count;
			for (int i = 0; i < count; i++)
			{
				lobbyActorList[i].ChangeState(_state);
			}
		}
	}

	private LobbyActor_PrepareBattle GetLobbyActor(int _index)
	{
		// An out-of-range index returns null rather than throwing. For example, index 3 with three
		// slots gives null, so UnloadModel then does nothing.
		if (null != lobbyActorList && 0 <= _index && _index < lobbyActorList.Count)
			return lobbyActorList[_index];

		return null;
	}

	private void ClearLobbyActor()
	{
		if (null != lobbyActorList)
		{
			int count = lobbyActorList.Count;
			for (int i = 0; i < count; i++)
			{
				lobbyActorList[i].Clear();
			}
		}
	}

	private void OnClickEvent(int _id, float _curX, float _curY)
	{
		if (!_isTouch) return;

		// A tap that lands on a UI element is dropped, so pressing a button does not also pick the
		// model behind it.
		if (null != UnityEngine.EventSystems.EventSystem.current && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
			return;

		Ray ray = Camera.main.ScreenPointToRay(new Vector3(_curX, _curY, 0.0f));
		RaycastHit hit;
		// Only the first collider hit counts. Every actor whose modelTarget is that object gets
		// TryClickAction.
		if (Physics.Raycast(ray, out hit))
		{
			GameObject go = hit.collider.gameObject;
			if (null != go && null != lobbyActorList)
			{
				int count = lobbyActorList.Count;
				for (int i = 0; i < count; i++)
				{
					if (go == lobbyActorList[i].modelTarget)
					{
						lobbyActorList[i].TryClickAction();
					}
				}
			}
		}
	}

	private void OnEnable()
	{
		// These are static events, so each subscription is removed in OnDisable; otherwise they
		// would keep calling a disabled or destroyed component.
		TouchEvent.eventClick += OnClickEvent;
		BattleTeamMgr.eventReloadDeployTeam += OnReloadDeployTeam;
		BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
	}

	private void OnDisable()
	{
		TouchEvent.eventClick -= OnClickEvent;
		BattleTeamMgr.eventReloadDeployTeam -= OnReloadDeployTeam;
		BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
	}

	/// <summary>
	/// Each model slot shows the current team's member of the same slot, with its name board; empty
	/// slots are cleared.
	/// </summary>
	private void LoadBattltTeamActor()
	{
		if (null == lobbyActorList)
			return;

		BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
		int count = lobbyActorList.Count;
		for (int i = 0; i < count; i++)
		{
			// With no current team, every slot gets a null member and is unloaded.
			ActorData member = (team != null) ? team.GetMember(i) : null;
			if (member == null)
			{
				UnloadModel(i);
				continue;
			}

			LobbyActor_PrepareBattle lobby_actor = lobbyActorList[i];
			// The model is set up before the name board, and the name board also takes the
			// member's awaken level.
			lobby_actor.Init(member.actorScript, member.actorLevel, member.awakenLevel, member.actorSerialID);
			lobby_actor.LoadNameBoard(nameBoardScale, nameBoardPosY, member.awakenLevel);
		}
	}

	private void OnReloadDeployTeam()
	{
		LoadBattltTeamActor();
	}
}
