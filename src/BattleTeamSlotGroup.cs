using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class BattleTeamSlotGroup : MonoBehaviour
{
	public List<BattleTeamSlot> teamSlotList;

	public void Init()
	{
		// Slots are filled for BattleTeamType.End at team index 0 and then shown in the idle,
		// non-drag state.
		ChangTeamSlotData(BattleTeamType.End, 0);
		SetActiveAllTeamSlot(false);
	}

	/// <summary>
	/// With _on set (drag in progress), every slot shows its background and filled slots show their
	/// card. With _on cleared, the cards are hidden and the background shows only on empty slots.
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
		// _slot_index is not range-checked, so it must be a valid index into teamSlotList.
		if (_added) teamSlotList[_slot_index].Init(_actor_data);
		else teamSlotList[_slot_index].Clear();

		// Slots go back to the idle look after each add or remove.
		SetActiveAllTeamSlot(false);
	}

	private void OnDragStart(DragSlotUI _src, PointerEventData _event_data)
	{
		if (_src.dragSlotType == GameSlotType.ActorCardSlot)
		{
			ActorCardSlotUI selectCard = _src.GetComponent<ActorCardSlotUI>();
			if (null != selectCard && null != selectCard.slotData.actorData)
			{
				// Slots switch to drag-target mode only when the dragged card holds an actor, so
				// empty cards do not light up the slots.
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
		// Passing null clears the select and change icons on every slot.
		bool isSelectCard = false;
		for (int i = 0, count = teamSlotList.Count; i < count; i++)
		{
			if (null != teamSlotList[i].actorCardSlot)
			{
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
			// Slots are matched by a shared parent transform, so each slot's background has to sit
			// directly under that slot's root.
			if (teamSlotList[i].slotBackGround.transform.parent == _obj.transform.parent)
				return i;
		}

		return -1;
	}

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
	}

	private void OnDisable()
	{
		DropGroupUI.eventDrop -= OnDropInGroup;
		DragSlotUI.eventDragStart -= OnDragStart;
		DragSlotUI.eventDragEnd -= OnDragEnd;
		DragSlotUI.eventPointerEnter -= OnPointerEnter;
		BattleTeamMgr.eventChangedBattleTeamIndex -= ChangTeamSlotData;
	}
}
