/*
 * Manages the row of team slots for the current battle team and handles the drag and drop that
 * edits it. Slot i is filled with member i of a team, and the slots refresh on index-change and
 * member-change events from BattleTeamMgr. While a card holding an actor is dragged, the slots
 * switch to their highlighted card view. When a drag ends on a team card, a new member array is
 * built and handed to TrySaveBattleTeam; this does not change the slots itself. All handlers are
 * subscribed only while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class BattleTeamSlotGroup : MonoBehaviour
{
	public List<BattleTeamSlot> teamSlotList;

	public void Init()
	{
		ChangTeamSlotData(BattleTeamType.End, 0);
		SetActiveAllTeamSlot(false);
	}

	/// <summary>
	/// With _on true, the background is always shown and the card only when the slot holds an
	/// actor. With _on false, the card is hidden and the background shows only on an empty slot. So
	/// a filled slot at rest shows neither.
	/// </summary>
	public void SetActiveAllTeamSlot(bool _on = false)
	{
		bool hasData = false;
		for (int i = 0, count = teamSlotList.Count; i < count; i++)
		{
			hasData = teamSlotList[i].IsActorData();
			if (_on) teamSlotList[i].SetCardUI(hasData, true);
			else teamSlotList[i].SetCardUI(false, !hasData);
		}
	}

	public void OnCombatPowerView(bool _on)
	{
		for (int i = 0, count = teamSlotList.Count; i < count; i++)
		{
			teamSlotList[i].SetCombatPowerView(_on);
		}
	}

	public void Clear()
	{
		for (int i = 0, count = teamSlotList.Count; i < count; i++)
		{
			teamSlotList[i].SetActiveInfoUI(false);
		}
	}

	private void OnChangedBattleTeam(bool _added, int _team_index, int _slot_index, ActorData _actor_data)
	{
		if (_added) teamSlotList[_slot_index].Init(_actor_data);
		else teamSlotList[_slot_index].Clear();

		SetActiveAllTeamSlot(false);
	}

	private void OnDragStart(DragSlotUI _src, PointerEventData _event_data)
	{
		if (_src.dragSlotType == GameSlotType.ActorCardSlot)
		{
			ActorCardSlotUI selectCard = _src.GetComponent<ActorCardSlotUI>();
			// Only a card that holds an actor turns on the drag view.
			if (null != selectCard && null != selectCard.slotData.actorData)
			{
				SetActiveAllTeamSlot(true);
			}
		}
	}

	private void OnPointerEnter(DragSlotUI _dst, PointerEventData _event_data)
	{
		if (_dst.dragSlotType == GameSlotType.ActorCardSlot)
		{
			ActorCardSlotUI selectCard = _dst.GetComponent<ActorCardSlotUI>();
			if (null != selectCard)
			{
				SetSelectImage(selectCard);
			}
		}
	}

	private void SetSelectImage(ActorCardSlotUI _selectCard)
	{
		bool isSelectCard = false;
		for (int i = 0, count = teamSlotList.Count; i < count; i++)
		{
			if (null != teamSlotList[i].actorCardSlot)
			{
				// Passing null matches no slot, so this clears the select and change icons on
				// every slot.
				isSelectCard = (teamSlotList[i].actorCardSlot == _selectCard);
				teamSlotList[i].actorCardSlot.SetSelectImage(isSelectCard);
				teamSlotList[i].actorCardSlot.SetChangeIconImage(isSelectCard);
			}
		}
	}

	private void OnDropInGroup(DropGroupUI _group, DragSlotUI _drag_slot, PointerEventData _event_data)
	{
		GameSlotType type = _group.dragGroupType;
		switch (type)
		{
			case GameSlotType.ActorCardSlot: // 전투팀에 넣을 때
				SetActiveAllTeamSlot(false);
				SetSelectImage(null);
				break;
		}
	}

	private int GetTeamSlotIndex(GameObject _obj)
	{
		for (int i = 0, count = teamSlotList.Count; i < count; i++)
		{
			if (teamSlotList[i].slotBackGround.transform.parent == _obj.transform.parent)
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Returns -1 for a card that is not one of the team slots, such as a card from the hero list.
	/// </summary>
	private int GetTeamSlotIndex(ActorCardSlotUI _card_slot)
	{
		for (int i = 0, count = teamSlotList.Count; i < count; i++)
		{
			if (teamSlotList[i].actorCardSlot == _card_slot)
				return i;
		}

		return -1;
	}

	private void OnEnable()
	{
		DropGroupUI.eventDrop += OnDropInGroup;
		DragSlotUI.eventDragStart += OnDragStart;
		DragSlotUI.eventDragEnd += OnDragEnd;
		DragSlotUI.eventPointerEnter += OnPointerEnter;
		BattleTeamMgr.eventChangedBattleTeamIndex += ChangTeamSlotData;
		BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
	}

	private void OnDisable()
	{
		DropGroupUI.eventDrop -= OnDropInGroup;
		DragSlotUI.eventDragStart -= OnDragStart;
		DragSlotUI.eventDragEnd -= OnDragEnd;
		DragSlotUI.eventPointerEnter -= OnPointerEnter;
		BattleTeamMgr.eventChangedBattleTeamIndex -= ChangTeamSlotData;
		BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
	}

	/// <summary>
	/// Shows the members of one team; BattleTeamType.End stands for the current team.
	/// </summary>
	private void ChangTeamSlotData(BattleTeamType _team_type, int _team_index)
	{
		BattleTeam team = (_team_type == BattleTeamType.End) ? BattleTeamMgr.GetCurrentBattleTeam() : BattleTeamMgr.Instance.GetBattleTeam(_team_type, _team_index);

		for (int i = 0, count = teamSlotList.Count; i < count; i++)
		{
			ActorData member = (team != null) ? team.GetMember(i) : null;
			if (member != null) teamSlotList[i].Init(member);
			else
			{
				teamSlotList[i].Clear();
				teamSlotList[i].SetActiveInfoUI(false);
			}
		}

		SetActiveAllTeamSlot(false);
	}

	private void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		// Only changes to the currently selected team type refresh the slots, and the current team
		// is then reloaded whatever its index.
		if (_team_type == BattleTeamMgr.Instance.currentTeamType)
			ChangTeamSlotData(BattleTeamType.End, 0);
	}

	/// <summary>
	/// A hero card of the list dropped on a team slot takes that slot (the hero leaves the slot it
	/// held); two team cards swap. The changed team is saved.
	/// </summary>
	private void OnDragEnd(DragSlotUI _src, DragSlotUI _dst, PointerEventData _event_data)
	{
		// The highlights are reset before any checks, so they clear even when the drop is
		// rejected.
		SetActiveAllTeamSlot(false);
		SetSelectImage(null);

		if (null == _src || null == _dst || _dst.dragSlotType != GameSlotType.ActorCardSlot)
			return;

		BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
		ActorCardSlotUI srcCard = _src.GetComponent<ActorCardSlotUI>();
		int dstIndex = GetTeamSlotIndex(_dst.GetComponent<ActorCardSlotUI>());
		// The drop is rejected when the target is not a team slot, lies beyond the team's slot
		// count, or the dragged card holds no actor.
		if (team == null || null == srcCard || null == srcCard.slotData.actorData || dstIndex < 0 || team.GetSlotMaxCount() <= dstIndex)
			return;

		ActorData[] members = team.GetClone_ActorArray();
		ActorData srcActor = srcCard.slotData.actorData;
		// For a hero already in the team this is its old slot, otherwise -1. For example, team
		// [A,B,C] with B dropped on slot 0 gives srcIndex 1 and becomes [B,A,C]. List hero D
		// dropped on slot 2 gives -1 and becomes [A,B,D], so C leaves the team.
		int srcIndex = team.GetSlotIndex(srcActor);

		if (0 <= srcIndex)
			members[srcIndex] = members[dstIndex];
		members[dstIndex] = srcActor;

		// Empty slots become ActorDataMgr.EmptyActorSerial, so the saved array keeps one entry per
		// slot.
		BattleTeamMgr.Instance.TrySaveBattleTeam(team.teamType, team.teamIndex, System.Array.ConvertAll(members, member => (member != null) ? member.actorSerialID : ActorDataMgr.EmptyActorSerial));
	}
}
