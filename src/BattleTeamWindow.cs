/*
 * The team-editing window ties together the owned hero list, the team slots, the combat-power
 * display and the 3D model view. Opening starts each part and subscribes to the drag events;
 * closing shuts each part down and removes the subscriptions. The combat-power view toggle lives
 * here and is pushed to both the hero list and the slots, and it is also applied to the drag
 * clone. A start particle follows a dragged card, and an end particle appears when a card holding
 * an actor is dropped on the team group.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public sealed partial class BattleTeamWindow : MainWindow
{
	public RawImage modelView;
	public BattleTeamActorModelRenderer modelRenderer;
	public BattleTeamSlotGroup teamSlotGroup;
	public BattleTeamCombatPower teamCombatPower;
	public OwnsActorList ownsActorGroup;

	public GameObject startParticle;
	public GameObject endParticle;

	/// <summary>
	/// Flipped by the button and pushed to both the list and the slots, so the two show the same
	/// mode.
	/// </summary>
	private bool _isPowerView = false;

	protected override WindowType GetWindowType()
	{
		return WindowType.none;
	}

	protected override void InitWindow()
	{
		UIMgr.SetActive(modelView.gameObject, true);
	}

	protected override IEnumerator OnProcess_Open()
	{
		ownsActorGroup.Open();
		teamSlotGroup.Init();
		modelRenderer.Init();

		UIMgr.SetActive(endParticle, false);
		UIMgr.SetActive(startParticle, false);

		// These static events are removed again in OnProcess_Close; each += here needs a matching
		// -= there.
		DropGroupUI.eventDrop += OnDropInGroup;
		DragSlotUI.eventDragStart += OnDragStart;
		DragSlotUI.eventDrag += OnDrag;
		DragSlotUI.eventDragEnd += OnDragEnd;
		DragSlotUI.eventSetCloneData += OnSetCloneData;
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		ownsActorGroup.Close();
		teamSlotGroup.Clear();
		modelRenderer.Clear();

		DropGroupUI.eventDrop -= OnDropInGroup;
		DragSlotUI.eventDragStart -= OnDragStart;
		DragSlotUI.eventDrag -= OnDrag;
		DragSlotUI.eventDragEnd -= OnDragEnd;
		DragSlotUI.eventSetCloneData -= OnSetCloneData;
		yield return null;
	}

	public void OnClickCombatPowerView()
	{
		_isPowerView = !_isPowerView;
		ownsActorGroup.OnCombatPowerView(_isPowerView);
		teamSlotGroup.OnCombatPowerView(_isPowerView);
	}

	private void OnDropInGroup(DropGroupUI _group, DragSlotUI _drag_slot, PointerEventData _event_data)
	{
		GameSlotType type = _group.dragGroupType;
		switch(type)
		{
			case GameSlotType.ActorCardSlot: // 전투팀에 넣을 때
				ActorCardSlotUI selectCard = _drag_slot.GetComponent<ActorCardSlotUI>();
				if (null != selectCard && null != selectCard.slotData.actorData)
				{
					UIMgr.SetActive(endParticle, true);
				}
				break;
		}
	}

	private void OnDragStart(DragSlotUI _src, PointerEventData _event_data)
	{
		if (null != _src)
		{
			ActorCardSlotUI selectCard = _src.GetComponent<ActorCardSlotUI>();
			if (null != selectCard && null != selectCard.slotData.actorData)
			{
				switch (_src.dragSlotType)
				{
					case GameSlotType.ActorCardSlot:
					{
						UIMgr.SetActive(endParticle, false);
						UIMgr.SetActive(startParticle, true);
					} break;
				}
			}
		}
	}

	private void OnDrag(DragSlotUI _src, Vector2 _dist, PointerEventData _event_data)
	{
		if (null != _src)
		{
			switch (_src.dragSlotType)
			{
				case GameSlotType.ActorCardSlot:
				{
					// A team card's local position is used as it is.
					startParticle.transform.localPosition = _src.transform.localPosition;
					endParticle.transform.localPosition = _src.transform.localPosition;
				}break;

				case GameSlotType.TotalList_ActorCardSlot:
				{
					// A list card's particles are moved half the card's size right and down. For a
					// sizeDelta of 200x240, the offset is (100, -120, 0); z is 0 because the size
					// converts from a Vector2.
					Vector3 tmpSize = _src.GetComponent<RectTransform>().sizeDelta;
					Vector3 tmpOffset = tmpSize / 2;
					Vector3 newPos = _src.transform.localPosition + new Vector3(tmpOffset.x, -tmpOffset.y, tmpOffset.z);
					startParticle.transform.localPosition = newPos;
					endParticle.transform.localPosition = newPos;
				}break;
			}
		}
	}

	private void OnSetCloneData(DragSlotUI _drag_slot, DragSlotUI _clone_slot)
	{
		// Only a clone of the same slot type as its source is set up.
		if (_drag_slot.dragSlotType == _clone_slot.dragSlotType)
		{
			ActorCardSlotUI srcCard = _drag_slot.GetComponent<ActorCardSlotUI>();
			if (null != srcCard && null != srcCard.slotData.actorData)
			{
				ActorCardSlotUI cloneCard = _clone_slot.GetComponent<ActorCardSlotUI>();
				if (null != cloneCard)
				{
					// The clone copies the source's actor, hides its team marks and uses this
					// window's current combat-power view.
					cloneCard.Init(srcCard.slotData.actorData, false, false);
					cloneCard.SetTeamAllActive(false);
					cloneCard.SetCombatPowerViewImage(srcCard.slotData.actorData.combatPower, _isPowerView);
					// While a clone is being dragged, the team slots show their highlighted card
					// view.
					teamSlotGroup.SetActiveAllTeamSlot(true);

					UIMgr.SetActive(endParticle, false);
					UIMgr.SetActive(startParticle, true);
				}
			}
		}
	}

	private void OnDragEnd(DragSlotUI _src, DragSlotUI _dst, PointerEventData _event_data)
	{
		// The end particle is not hidden here; it stays on until the next drag start turns it off.
		UIMgr.SetActive(startParticle, false);
		teamSlotGroup.SetActiveAllTeamSlot(false);
	}
}
