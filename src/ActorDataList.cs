/*
 * Keeps a filtered, sorted list of the held actors from ActorDataMgr for one handler and keeps it
 * current through manager events. Init tears down the previous session and then sets the align
 * type, filter and ignore flags. BeginProcess fills the list and subscribes once; EndProcess
 * empties it and unsubscribes. Adds use binary-search insertion, removals are direct, and level
 * changes trigger a full re-sort. Profile and team events are subscribed only when the matching
 * ignore flag is set, and they rebuild the list only when useAutoReload is on.
 */
using System.Collections;
using System.Collections.Generic;

public partial class ActorDataList
{
	private readonly List<ActorData>	_actorList	= new List<ActorData>();
	
	private IActorDataHandler _curHandler;
	private ActorDataAlignType _curAlignType;
	private ActorDataFilter _actorDataFilter;
	private ActorIgnoreFilter _ignoreActorFilter;
	
	private bool	_isRegEvent;

	public bool		useAutoReload;

	public int				Count				{ get { return _actorList.Count; } }
	public List<ActorData>	actorList			{ get { return _actorList; } }

	public ActorDataAlignType curAlignType
	{
		get { return _curAlignType; }

		set 
		{
			if (_curAlignType != value)
			{
				_curAlignType = value;

				// necessary for update to changed filter
				if ( _actorDataFilter.IsShowAllActor() )
				{
					// The list is rebuilt from the manager only here; a restricted filter, or
					// useAutoReload off, just re-sorts the entries already listed.
					if ( useAutoReload )
						ReloadActorList(true);
					else
						Sort(true);
				}
				else
					Sort(true);
			}
		}
	}
	/// <summary>
	/// ActorDataFilter is a struct, so the getter hands out a copy. Edits to that copy take effect
	/// only when assigned back here, and only a value that differs by == triggers a reload.
	/// </summary>
	public ActorDataFilter curActorDataFilter
	{
		get { return _actorDataFilter; }
		set 
		{ 
			if(_actorDataFilter != value)
			{
				_actorDataFilter = value; 
				ReloadActorList(true);
			}
		}
	}

	public void Init(ActorDataAlignType _align_type = ActorDataAlignType.Normal, ActorIgnoreFilter _actor_ignore_flag = ActorIgnoreFilter.None,
					 ActorDataFilter _default_filter = default(ActorDataFilter), bool _use_auto_reload = false)
	{
		// Runs before the new ignore flags are stored, because EndProcess picks which events to
		// unsubscribe by reading the current flags.
		EndProcess();
		_curAlignType	= _align_type;
		_actorDataFilter	= _default_filter;
		_ignoreActorFilter	= _actor_ignore_flag;
		useAutoReload		= _use_auto_reload;
	}
	public void SetHandler(IActorDataHandler _handler)
	{
		_curHandler = _handler;
	}

	public void Destory()
	{
		EndProcess();
	}

	public void BeginProcess()
	{
		ReloadActorList(true);

		// The flag stops a second BeginProcess from subscribing the handlers again, which would
		// make each event run them twice.
		if(_isRegEvent == false)
		{
			_isRegEvent = true;

			ActorDataMgr.eventAddedActorData		+= OnAddedActorData;
			ActorDataMgr.eventRemovedActorData		+= OnRemovedActorData;

			ActorData.eventChangedLevel	+=	OnChangedLevel;
			
			if(IsIgnoreProfileActor())
			{
				ActorDataMgr.eventChangedActorData += OnChangedActorData;
			}

			if(IsIgnoreTeamMember() || IsIgnoreCurTeamMember())
			{
				BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
				BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeam;
			}
		}
	}
	public void EndProcess()
	{
		ClearList();

		if(_isRegEvent)
		{
			_isRegEvent = false;

			ActorDataMgr.eventAddedActorData		-= OnAddedActorData;
			ActorDataMgr.eventRemovedActorData		-= OnRemovedActorData;

			ActorData.eventChangedLevel	-=	OnChangedLevel;
			
			if(IsIgnoreProfileActor())
			{
				ActorDataMgr.eventChangedActorData -= OnChangedActorData;
			}

			if(IsIgnoreTeamMember() || IsIgnoreCurTeamMember())
			{
				BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
				BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeam;
			}
		}
	}

	public void Sort(bool _send_event = true)
	{
		IComparer<ActorData> com = ActorDataComparer.Instance.GetComparer(_curAlignType);
		_actorList.Sort(com);

		if(_send_event && _curHandler != null)
			_curHandler.NotifyChangedActorDataList();
	}
	public void ClearList()
	{
		_actorList.Clear();
	}

	/// <summary>
	/// Refills the list from every held hero that passes IsValidActor, sorted by the current align type.
	/// </summary>
	public void ReloadActorList(bool _send_event)
	{
		ClearList();

		foreach (ActorData actor_data in ActorDataMgr.Instance.actorDatas)
		{
			// Appends unsorted; the single Sort after the loop orders the whole list and sends one
			// notification.
			InsertActor(actor_data, true);
		}

		Sort(_send_event);
	}

	/// <summary>
	/// A hero is listed when the class/element filter shows it and no set ignore flag hides it.
	/// </summary>
	private bool IsValidActor(ActorData _actor_data)
	{
		if (_actorDataFilter.IsValidActor(_actor_data) == false)
			return false;

		if (IsIgnoreProfileActor() && _actor_data.IsTeamLeader)
			return false;

		if (IsIgnoreTeamMember() && _actor_data.IsTeamMember(BattleTeamMgr.Instance.currentTeamType))
			return false;

		if (IsIgnoreCurTeamMember() && _actor_data.isCurBattleTeamMember)
			return false;

		// Bit 3 drops grade 4 and above: grade 4 is excluded, grade 3 is kept.
		if (IsIgnoreUpper4Grade() && 4 <= _actor_data.actorGrade)
			return false;

		return true;
	}

	public void InsertActor(ActorData _actor_data, bool _ignore_align = false)
	{
		// Contains keeps duplicates out. Without _ignore_align the actor goes to its sorted slot;
		// with it, the caller must sort afterward. No handler notification is sent here.
		if (IsValidActor(_actor_data) && _actorList.Contains(_actor_data) == false)
		{
			if(_ignore_align)
			{
				_actorList.Add(_actor_data);
			}
			else
			{
				IComparer<ActorData> com = ActorDataComparer.Instance.GetComparer(_curAlignType);
				if(com != null)
				{
					// BinarySearch returns the complement of the insertion point when no equal
					// element exists, so -3 means index 2. It relies on the list already being
					// sorted with this same comparer.
					int idx = _actorList.BinarySearch(_actor_data, com);
					if(idx < 0)
					{
						_actorList.Insert(~idx, _actor_data);
					}
					else
					{
						_actorList.Insert(idx, _actor_data);
					}
				}
			}
		}
	}
	public void RemoveActor(int _index)
	{
		if(_index >= 0 && _index < _actorList.Count)
		{
			_actorList.RemoveAt(_index);
		}
	}
	public void RemoveActorFromSerial(ulong _actor_serial)
	{
		int index = FindDataIndexFromSerial(_actor_serial);
		if(index >= 0 && index < _actorList.Count)
			_actorList.RemoveAt(index);
	}
	public void RemoveActor(ActorData _data)
	{
		if(_data != null && _actorList.Contains(_data))
			_actorList.Remove(_data);
	}

	public ActorData GetActorData(int _index)
	{
		if(_index >= 0 && _index < _actorList.Count)
		{
			return _actorList[_index];
		}

		return null;
	}

	public void SetActorSwap(ActorData _actorData, int _index)
	{
		if (_index >= 0 && _index < _actorList.Count)
		{
			// Looks the actor up by equality and swaps it with the entry at _index. An actor not
			// in the list leaves the order unchanged.
			ActorData _actorChnage = actorList.Find(actor => actor == _actorData);
			int nChangeIndex = actorList.FindIndex(actordata => actordata == _actorChnage);
			if (_actorChnage == null || nChangeIndex < 0)
				return;
			ActorData _Data = null;
			_Data = actorList[_index];
			actorList[_index] = _actorChnage;
			actorList[nChangeIndex] = _Data;
		}
	}

	public int FindDataIndexFromSerial(ulong _actor_serial)
	{
		if(_actor_serial > 0)
		{
			for(int i = 0, count = _actorList.Count; i < count; ++i)
			{
				if(_actor_serial == _actorList[i].actorSerialID)
					return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Each check reads one bit of the ignore flags: bit 0 is team leader, bit 1 is member of the
	/// current team type, bit 2 is current battle team member, bit 3 is grade 4 or more. A flag
	/// value of 6 sets bits 1 and 2.
	/// </summary>
	private bool IsIgnoreProfileActor()	{ return 0 != ((int)_ignoreActorFilter & (1 << 0)); }
	private bool IsIgnoreTeamMember()	{ return 0 != ((int)_ignoreActorFilter & (1 << 1)); }
	private bool IsIgnoreCurTeamMember()	{ return 0 != ((int)_ignoreActorFilter & (1 << 2)); }
	private bool IsIgnoreUpper4Grade()	{ return 0 != ((int)_ignoreActorFilter & (1 << 3)); }

	private void OnAddedActorData(ActorData _actor_data)
	{
		InsertActor(_actor_data);
	}
	private void OnRemovedActorData(ActorData _actor_data)
	{
		RemoveActor(_actor_data);
	}
	private void OnChangedLevel(ActorData _actor_data, int _before_level, int _new_level)
	{
		// A level change can move any actor under either comparer, so the whole list is re-sorted
		// and the handler notified.
		Sort(true);
	}
	private void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
	{
		switch(_type)
		{
		case HeroInfoType.Profile:
			{
				if(useAutoReload)
				{
					ReloadActorList(true);
				}
			}
			break;
		}
	}
	private void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _team_index)
	{
		if(useAutoReload)
			ReloadActorList(true);
	}
	private void OnChangedBattleTeam(BattleTeamType _team_type)
	{
		if(useAutoReload)
			ReloadActorList(true);
	}
}
