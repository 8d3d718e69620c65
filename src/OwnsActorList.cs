/*
 * The scrolling list of owned heroes in the team window. Awake finds the ScrollAlignUI, hooks the
 * item-update callback, sets the data list to sort by level with no filter, and registers this
 * component as its handler. Open starts the data list and hands it to the scroll UI, and Close
 * ends it. Each visible cell is filled from the data list, marked when its hero is in the current
 * team, and shows combat power when the view is on. Dropping a team card onto the list removes
 * that hero from the current team and saves it.
 */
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
		// The list is redrawn only when the mode actually changes.
		if (_isCombatPowerView != _on)
		{
			_isCombatPowerView = _on;
			_actorScrollContent.TryListUpdate();
		}
	}

	private void Init()
	{
		// The ScrollAlignUI must be on the same object. Without it, _scrollAlignUI stays null and
		// Open does not start the data list.
		if (null == _scrollAlignUI) _scrollAlignUI = this.GetComponent<ScrollAlignUI>();
		if (null != _scrollAlignUI)
		{
			_scrollAlignUI.Init();

			if (null == _actorScrollContent)
			{
				// The callback is assigned with =, so it replaces any earlier item-update handler.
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
		// The list is redrawn so the team marks follow the newly selected team.
		_actorScrollContent.TryListUpdate();
	}

	private void OnChangedExlorationTeam()
	{
		_actorScrollContent.TryListUpdate();
	}

	private void Awake()
	{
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
			// The new data count is passed so the scroll content can fit the list to it.
			_actorScrollContent.TryListUpdate(_actorDataList.Count);
		}
	}

	private void OnScrollUpdateActorListItem(int _item_index, ActorCardSlotUI _instance)
	{
		ActorData actor_data = _actorDataList.GetActorData(_item_index);
		// An index with no data clears the reused cell, so it shows nothing left from before.
		if (actor_data == null)
		{
			_instance.Clear();
			return;
		}

		_instance.Init(actor_data, false, false);
		_instance.SetMark(actor_data);
		_instance.SetTeam(actor_data.isCurBattleTeamMember);
		_instance.SetCombatPowerViewImage(actor_data.combatPower, _isCombatPowerView);
	}

	/// <summary>
	/// A team card dropped back on the hero list leaves the current team.
	/// </summary>
	private void OnDropInGroup(DropGroupUI _group, DragSlotUI _drag_slot, PointerEventData _event_data)
	{
		// Only a team card dropped on the hero list group is handled.
		if (_group.dragGroupType != GameSlotType.TotalList_ActorCardSlot || _drag_slot.dragSlotType != GameSlotType.ActorCardSlot)
			return;

		ActorCardSlotUI card = _drag_slot.GetComponent<ActorCardSlotUI>();
		BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
		// The IsExistMember check makes sure GetSlotIndex below returns a real slot index.
		if (null != card && null != card.slotData.actorData && team != null && team.IsExistMember(card.slotData.actorData))
		{
			ActorData[] members = team.GetClone_ActorArray();
			// For example, team [A,B,C] with B dropped becomes [A,null,C], which is saved as [a,
			// EmptyActorSerial, c].
			members[team.GetSlotIndex(card.slotData.actorData)] = null;
			BattleTeamMgr.Instance.TrySaveBattleTeam(team.teamType, team.teamIndex, System.Array.ConvertAll(members, member => (member != null) ? member.actorSerialID : ActorDataMgr.EmptyActorSerial));
		}
	}

	private void OnDragEnd(DragSlotUI _src, DragSlotUI _dst, PointerEventData _event_data)
	{
		// All visible cards are redrawn after every drag end, whether or not the team changed.
		_actorScrollContent.TryListUpdate();
	}

	/// <summary>
	/// The card dragged out of this list shows as picked while its clone moves.
	/// </summary>
	private void OnSetCloneData(DragSlotUI _drag_slot, DragSlotUI _clone_slot)
	{
		// Only drags that start from this list mark their source card.
		if (_drag_slot.dragSlotType != GameSlotType.TotalList_ActorCardSlot)
			return;

		ActorCardSlotUI card = _drag_slot.GetComponent<ActorCardSlotUI>();
		if (null != card)
			card.SetSelectImage(true);
	}
}
