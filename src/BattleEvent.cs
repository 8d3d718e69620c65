/*
 * Runs the scripted events of one battle field. StartEvent builds one process per data row of the
 * requested group, links each chained process to its parent, subscribes to every completion, then
 * starts coroutines only for timer processes; chained ones are started when a parent reports done.
 * Finished processes are released and dropped from the list. StopEvent, run on restart and on
 * disable, stops all coroutines and releases every process.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("M3/Battle/BattleEvent")]
[RequireComponent(typeof(BattleField))]
public class BattleEvent : MonoBehaviour
{
	private BattleField _curBattleField;
	private bool _isProcessing = false;

	private List<BattleEventProcess> _battleEventList;


	public void StopEvent()
	{
		// The process coroutines run on this component, so stopping them first keeps any from
		// acting after the list is gone.
		StopAllCoroutines();
		if (null != _battleEventList)
		{
			for (int i = 0, cnt = _battleEventList.Count; i < cnt; i++)
			{
				_battleEventList[i].Release();
				_battleEventList[i] = null;
			}
			_battleEventList.Clear();
			_battleEventList = null;
		}
		_isProcessing = false;
	}

	/// <summary>
	/// Builds one process per battle event row of the group, links the chains and starts the timer
	/// events. Group 0 has no event.
	/// </summary>
	public void StartEvent(int _event_group_id)
	{
		StopEvent();
		if (0 == _event_group_id)
		{
			return;
		}

		_battleEventList = new List<BattleEventProcess>();
		foreach (GDS_ClientDefine.GDS_BattleEvent script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_BattleEventMgr>().DataList.Values)
		{
			if (script.EventID == _event_group_id)
			{
				BattleEventProcess process = new BattleEventProcess();
				process.Init(_curBattleField, script);
				_battleEventList.Add(process);
			}
		}

		// Links are made before starting so a process that is both timed and chained already holds
		// its parent and Chain flag when its coroutine begins.
		OnLink_ConditionProcess();
		StartBattleEventProcess();
		_isProcessing = true;
	}

	public bool IsCompulsoryEventProcessing()
	{
		if (null != _battleEventList)
		{
			for (int i = 0, cnt = _battleEventList.Count; i < cnt; i++)
			{
				if (_battleEventList[i].IsCompulsoryEventProcessing)
				{
					return true;
				}
			}
		}
		return false;
	}

	void StartBattleEventProcess()
	{
		if (null != _battleEventList)
		{
			for (int i = 0, cnt = _battleEventList.Count; i < cnt; i++)
			{
				BattleEventProcess process = _battleEventList[i];
				if (process.IsTimerEvent())
				{
					StartCoroutine(process.OnProcess());
				}
			}
		}
	}

	void OnLink_ConditionProcess()
	{
		if (null != _battleEventList)
		{
			for (int i = 0, cnt = _battleEventList.Count; i < cnt; i++)
			{
				BattleEventProcess process = _battleEventList[i];
				process.eventDone += OnEvent_EventProcessDone;
				// chainEventID names the parent's unique id; an id matching no process in this
				// group leaves the process unlinked.
				if (process.chainEventID != 0)
				{
					BattleEventProcess parent_process = GetEventProcess(process.chainEventID);
					if (null != parent_process)
					{
						process.SetParentProcess(parent_process);
						parent_process.AddNextEventProcess(process);
					}
				}
			}
		}
	}

	void OnEvent_EventProcessDone(BattleEventProcess _process)
	{
		if (null != _battleEventList)
		{
			if (null != _process.nextEventProcessList)
			{
				List<BattleEventProcess> nextList = _process.nextEventProcessList;
				for (int i = 0, cnt = nextList.Count; i < cnt; i++)
				{
					BattleEventProcess nextPorcess = nextList[i];
					// A child already running (for example a timer process that is also chained)
					// or already finished is not started twice.
					if (nextPorcess.isUpdate == false && nextPorcess.isDone == false)
					{
						StartCoroutine(nextPorcess.OnProcess());
					}
				}
			}
			_process.Release();
			// Once removed, the finished process no longer counts in IsCompulsoryEventProcessing.
			_battleEventList.Remove(_process);
		}
	}

	BattleEventProcess GetEventProcess(int _unique_id)
	{
		if (null != _battleEventList)
		{
			for (int i = 0, cnt = _battleEventList.Count; i < cnt; i++)
			{
				// The first match wins, so duplicate ids all link to the earliest process.
				if (_unique_id == _battleEventList[i].uniqueID)
				{
					return _battleEventList[i];
				}
			}
		}
		return null;
	}

	void Awake()
	{
		_curBattleField = GetComponent<BattleField>() as BattleField;
		if (null == _curBattleField)
		{
			if (Debug.isDebugBuild)
			{
				Debug.LogError("invalid battleField");
			}
			// Without a BattleField the component turns itself off, and no event can run.
			this.enabled = false;
		}
	}

	void OnDisable()
	{
		StopEvent();
	}
}
