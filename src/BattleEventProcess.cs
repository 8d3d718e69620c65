/*
 * One scripted battle event from a data row, kept as flags: Timer when the row's condition time is
 * zero or more, Chain once a parent is linked, and either GenActor or OnlyDialog. OnProcess waits
 * until the timer runs out or the parent finishes, with the static pauseEvent freezing the wait,
 * then spawns the event actor and plays the dialog chain. OnEventFinish, reached after the dialogs
 * for dialog-only events or when the spawned actor dies, applies the row's combat result, marks
 * the process done and raises eventDone for children and BattleEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class BattleEventProcess
{
	/// <summary>
	/// Static, so one flag pauses the waits of every process at once; the dialog phase does not
	/// check it.
	/// </summary>
	public static bool pauseEvent = false;

	public event System.Action<BattleEventProcess> eventDone;

	public List<BattleEventProcess> nextEventProcessList;

	private BattleField _battleField;
	private GDS_ClientDefine.GDS_BattleEvent _eventScript;
	private Actor _eventOwner;
	private BattleEventFlag _eventFlag = 0;

	/// <summary>
	/// Counts down in seconds from the row's ConditionTime; a negative value means no Timer flag at
	/// all.
	/// </summary>
	private float _conditionTime = 0.0f;
	private BattleEventProcess _parentCondProcess = null;

	private bool _isUpdate = false;
	private bool _isDone = false;

	public int uniqueID { get { return (null != _eventScript) ? _eventScript.ID : 0; } }
	public int eventGroupID { get { return (null != _eventScript) ? _eventScript.EventID : 0; } }

	public int ConditionTime { get { return (null != _eventScript) ? _eventScript.ConditionTime : 0; } }
	
	public int chainEventID { get { return (null != _eventScript) ? _eventScript.ConditionNod : 0; } }

	/// <summary>
	/// True for a chained process until it finishes, including while it still waits for its parent.
	/// </summary>
	public bool IsCompulsoryEventProcessing { get { return IsEventFlag(BattleEventFlag.Chain) && (_isDone == false); } }

	public bool isUpdate { get { return _isUpdate; } }
	public bool isDone { get { return _isDone; } }

	public void Init(BattleField _battle_field, GDS_ClientDefine.GDS_BattleEvent _script)
	{
		_battleField = _battle_field;
		_eventScript = _script;
		if (null != _eventScript)
		{
			_conditionTime = _eventScript.ConditionTime;
			// Zero counts as a timer: 0 minus the first frame's delta is already at or below zero,
			// so the wait ends on the first loop pass.
			if (_conditionTime >= 0.0f)
			{
				AddEventFlag(BattleEventFlag.Timer);
			}
			
			//dialog만 있거나 actor 생성이 되거나
			if (_eventScript.GenActorType != GDE_GenActorType.None)
			{
				RemoveEventFlag(BattleEventFlag.OnlyDialog);
				AddEventFlag(BattleEventFlag.GenActor);
			}
			else
			{
				RemoveEventFlag(BattleEventFlag.GenActor);
				AddEventFlag(BattleEventFlag.OnlyDialog);
			}
		}
	}

	public void Release()
	{
		if (null != nextEventProcessList)
		{
			nextEventProcessList.Clear();
			nextEventProcessList = null;
		}
	}

	public void AddNextEventProcess(BattleEventProcess _next_process)
	{
		if (null == nextEventProcessList)
		{
			nextEventProcessList = new List<BattleEventProcess>();
		}
		nextEventProcessList.Add(_next_process);
	}

	public void SetParentProcess(BattleEventProcess _parent_process)
	{
		// Linking to the same parent again does nothing, so the parent's event never gets a second
		// subscription.
		if (_parentCondProcess != _parent_process)
		{
			if (null != _parentCondProcess)
			{
				_parentCondProcess.eventDone -= OnEvent_CondProcessDone;
				RemoveEventFlag(BattleEventFlag.Chain);
			}
			_parentCondProcess = _parent_process;
			if (null != _parentCondProcess)
			{
				_parentCondProcess.eventDone += OnEvent_CondProcessDone;
				AddEventFlag(BattleEventFlag.Chain);
			}
		}
	}

	public bool IsTimerEvent()
	{
		return IsEventFlag(BattleEventFlag.Timer);
	}

	public bool IsChainEvent()
	{
		return IsEventFlag(BattleEventFlag.Chain);
	}

	public IEnumerator OnProcess()
	{
		_isUpdate = true;

		while (true)
		{
			if (pauseEvent == false)
			{
				// ConditionTime 3 ends the wait after about 3 seconds of unpaused frames; with
				// both Timer and Chain, whichever is met first ends it.
				if (IsEventFlag(BattleEventFlag.Timer))
				{
					_conditionTime -= Time.deltaTime;
					if (_conditionTime <= 0.0f)
					{
						break;
					}
				}
						
				if (IsEventFlag(BattleEventFlag.Chain))
				{
					if (null == _parentCondProcess)
					{
						break;
					}
				}
			}

			yield return null;
		}

		if (IsEventFlag(BattleEventFlag.GenActor))
		{
			OnGenerateActor();
		}

		// Each line waits its show time plus 0.1 s before the next, so a chain of 3 lines takes
		// about 3 × (EventDialogShowTime + 0.1) s; PrintDialog returns 0 at the end or on a
		// missing row.
		if (0 < _eventScript.DialogID)
		{
			int _curDialogID = _eventScript.DialogID;
			while (_curDialogID != 0)
			{
				_curDialogID = PrintDialog(_curDialogID, GameDB.EventDialogShowTime);
				yield return new WaitForSeconds(GameDB.EventDialogShowTime + 0.1f );
			}
		}

		_isUpdate = false;

		//액터 생성 없이 dialog출력만 있었던 경우, 보스전 종료 코드를 호출
		if (IsEventFlag(BattleEventFlag.OnlyDialog))
		{
			OnEventFinish();
		}
	}


	void OnEvent_CondProcessDone(BattleEventProcess _process)
	{
		// Clearing the parent is what ends a waiting child's chain wait in OnProcess.
		_parentCondProcess.eventDone -= OnEvent_CondProcessDone;
		_parentCondProcess = null;
	}

	void OnEvent_EventOwnerDie(Actor _actor)
	{
		_actor.eventHandle.eventDie -= OnEvent_EventOwnerDie;
		OnEventFinish();
	}

	void OnEventFinish()
	{
		// Result types other than Victory and Defeat finish the event without ending the battle.
		switch (_eventScript.CombatEnd)
		{
		case GDE_CombatResultType.Victory :
			_battleField.battleStage.TryBattle_Win();
			break;
		case GDE_CombatResultType.Defeat :
			_battleField.battleStage.TryBattle_EventLose();
			break;
		}
		
		// Listeners include each chained child, which drops its parent, and BattleEvent, which
		// starts idle children and removes this process.
		_isDone = true;
		if (eventDone != null)
		{
			eventDone(this);
		}
	}

	void AddEventFlag(BattleEventFlag _flag)
	{
		_eventFlag |= _flag;
	}

	void RemoveEventFlag(BattleEventFlag _flag)
	{
		_eventFlag &= (~_flag);
	}

	bool IsEventFlag(BattleEventFlag _flag)
	{
		return (0 != (_eventFlag & _flag));
	}

	/// <summary>
	/// 이벤트 액터를 전장에 들여보낸다. 그 액터가 죽으면 이벤트가 끝난다(CombatEnd 적용).
	/// </summary>
	void OnGenerateActor()
	{
		if (null == _battleField || null == _battleField.battleStage)
		{
			return;
		}

		BattleActorData data = new BattleActorData();
		data.InitData(_eventScript);

		// Friend rows spawn on the player side; every other gen type spawns as an enemy.
		ActorType actorType = (GDE_GenActorType.Friend == _eventScript.GenActorType) ? ActorType.Player : ActorType.Enemy;
		Actor actor = _battleField.battleStage.GenerateEventActor(actorType, data);
		if (null != actor)
		{
			// This death subscription is what later completes a GenActor event.
			actor.eventHandle.eventDie += OnEvent_EventOwnerDie;
		}
	}

	/// <summary>
	/// 대사 하나를 말하는 액터 머리 위에 보이고 다음 대사 ID 를 돌려준다(0 이면 끝).
	/// </summary>
	int PrintDialog(int _dialog_id, float _show_time)
	{
		GDS_ClientDefine.GDS_Dialog dialog = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Dialog>(_dialog_id);
		if (null == dialog)
		{
			return 0;
		}

		Actor speaker = FindDialogActor(dialog.DialogActorID);
		if (null != speaker)
		{
			speaker.ShowDialog(LocalizeMgr.GetLocalizeString(dialog.DialogStr), _show_time);
		}
		return dialog.NextDialogID;
	}

	Actor FindDialogActor(int _actor_id)
	{
		BattleStage stage = (null != _battleField) ? _battleField.battleStage : null;
		if (null == stage)
		{
			return null;
		}

		// Sides are searched in enum order from Player up to End, returning the first valid actor
		// with the id, so a match on an earlier side wins.
		for (ActorType type = ActorType.Player; type < ActorType.End; ++type)
		{
			List<Actor> list = stage.GetActorList(type);
			// A null list counts as empty.
			for (int i = 0, max = (null != list) ? list.Count : 0; i < max; ++i)
			{
				if (null != list[i] && list[i].IsValidActor() && list[i].actorID == _actor_id)
				{
					return list[i];
				}
			}
		}
		return null;
	}
}
