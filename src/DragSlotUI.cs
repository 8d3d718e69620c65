using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 끌어서 옮기는 슬롯
///
/// - cloneSlot 이 있으면 그 복제 슬롯을 보여 손가락을 따라 움직이고, 없으면 자신이 움직인다
/// - 끌기가 끝나면 손가락 아래의 다른 슬롯(없으면 null)과 함께 알린다
/// </summary>
public class DragSlotUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler
{
	/// <summary>
	/// These events are static and fire for every slot, so handlers must check which slot is passed
	/// and unsubscribe when done.
	/// </summary>
	public static event Action<DragSlotUI, PointerEventData>				eventDragStart;
	public static event Action<DragSlotUI, Vector2, PointerEventData>		eventDrag;
	public static event Action<DragSlotUI, DragSlotUI, PointerEventData>	eventDragEnd;
	public static event Action<DragSlotUI, PointerEventData>				eventPointerEnter;
	public static event Action<DragSlotUI, DragSlotUI>						eventSetCloneData;

	public GameSlotType	dragSlotType;
	public DragSlotUI	cloneSlot;					// 끄는 동안 보이는 복제 슬롯
	public bool			ignoreBeginDrag = false;	// true 이면 끌기를 시작하지 않는다

	private static DragSlotUI	_enterSlot;			// 지금 손가락 아래의 슬롯
	private bool				_isDrag = false;
	private Vector3				_startPosition;

	private DragSlotUI moveSlot
	{
		get { return (null != cloneSlot) ? cloneSlot : this; }
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (ignoreBeginDrag)
		{
			return;
		}

		_isDrag = true;
		// Cleared so a slot entered before this drag is not taken as the drop target.
		_enterSlot = null;

		if (null != cloneSlot)
		{
			cloneSlot.transform.position = transform.position;
			UIMgr.SetActive(cloneSlot.gameObject, true);

			if (null != eventSetCloneData)
			{
				eventSetCloneData(this, cloneSlot);
			}
		}

		_startPosition = moveSlot.transform.position;

		if (null != eventDragStart)
		{
			eventDragStart(this, eventData);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!_isDrag)
		{
			return;
		}

		// The offset is measured from the press point, not the last frame. A press at (100, 50)
		// with the pointer at (130, 40) moves the slot by (30, -10) from its start.
		Vector2 dist = eventData.position - eventData.pressPosition;
		moveSlot.transform.position = _startPosition + new Vector3(dist.x, dist.y, 0.0f);

		if (null != eventDrag)
		{
			eventDrag(moveSlot, dist, eventData);
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!_isDrag)
		{
			return;
		}

		_isDrag = false;

		if (null != cloneSlot)
		{
			UIMgr.SetActive(cloneSlot.gameObject, false);
		}
		else
		{
			transform.position = _startPosition;
		}

		// Ending over itself or its own clone reports no target.
		DragSlotUI dst = (_enterSlot != this && _enterSlot != cloneSlot) ? _enterSlot : null;
		_enterSlot = null;

		if (null != eventDragEnd)
		{
			eventDragEnd(this, dst, eventData);
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		_enterSlot = this;

		if (null != eventPointerEnter)
		{
			eventPointerEnter(this, eventData);
		}
	}
}
