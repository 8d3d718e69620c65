using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class OwnsActorList : MonoBehaviour, IActorDataHandler
{
	private bool _isCombatPowerView = false;

	private ScrollAlignUI _scrollAlignUI;
	private ScrollContent_ActorCardSlotUI _actorScrollContent;
	private ActorDataList _actorDataList = new ActorDataList();

	public void Open()
	{
		if (null != _scrollAlignUI)
		{
			// The list is filled only when a ScrollAlignUI was found. The events are hooked either
			// way.
			_actorDataList.BeginProcess();
			_scrollAlignUI.SetActorDataList(_actorDataList);
		}

		DropGroupUI.eventDrop += OnDropInGroup;
		DragSlotUI.eventDragEnd += OnDragEnd;
		DragSlotUI.eventSetCloneData += OnSetCloneData;
		BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
	}

	public void Close()
	{
		_actorDataList.EndProcess();

		DropGroupUI.eventDrop -= OnDropInGroup;
		DragSlotUI.eventDragEnd -= OnDragEnd;
		DragSlotUI.eventSetCloneData -= OnSetCloneData;
		BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
	}

	public void OnCombatPowerView(bool _on)
	{
		// The list is redrawn only when the flag really changes.
		if (_isCombatPowerView != _on)
		{
			_isCombatPowerView = _on;
			_actorScrollContent.TryListUpdate();
		}
	}

	private void Init()
	{
		if (null == _scrollAlignUI) _scrollAlignUI = this.GetComponent<ScrollAlignUI>();
		if (null != _scrollAlignUI)
		{
			_scrollAlignUI.Init();

			if (null == _actorScrollContent)
			{
				// Cast directly, so actorScrollContent must be a ScrollContent_ActorCardSlotUI or
				// this throws.
				_actorScrollContent = (ScrollContent_ActorCardSlotUI)_scrollAlignUI.actorScrollContent;
				if (null != _actorScrollContent)
					_actorScrollContent.eventItemUpdate = OnScrollUpdateActorListItem;
			}
		}
	}

	private void OnChangedBattleTeam(bool _added, int _team_index, int _slot_index, ActorData _actor_data)
	{
		_actorScrollContent.TryListUpdate();
	}

	private void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _team_index)
	{
		_actorScrollContent.TryListUpdate();
	}

	private void OnChangedExlorationTeam()
	{
		_actorScrollContent.TryListUpdate();
	}

	private void Awake()
	{
		// Init runs before the data list is set up, so the scroll view and item callback exist
		// before the handler is attached.
		Init();
		if (null != _actorDataList)
		{
			_actorDataList.Init(ActorDataAlignType.Level, ActorIgnoreFilter.None, new ActorDataFilter());
			_actorDataList.SetHandler(this);
		}
	}

	public ActorDataList GetActorDataList()
	{
		return _actorDataList;
	}

	public void NotifyChangedActorDataList()
	{
		if (null != _actorScrollContent)
		{
			// Redraws using the new item count from the data list.
			_actorScrollContent.TryListUpdate(_actorDataList.Count);
		}
	}
}
