using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 끌어 온 슬롯을 놓는 자리 : 놓인 슬롯을 그룹 종류와 함께 알린다
/// </summary>
public class DropGroupUI : MonoBehaviour, IDropHandler
{
	public static event Action<DropGroupUI, DragSlotUI, PointerEventData> eventDrop;

	public GameSlotType dragGroupType;

	public void OnDrop(PointerEventData eventData)
	{
		DragSlotUI drag_slot = (null != eventData && null != eventData.pointerDrag) ? eventData.pointerDrag.GetComponent<DragSlotUI>() : null;
		if (null != drag_slot && !drag_slot.ignoreBeginDrag && null != eventDrop)
		{
			eventDrop(this, drag_slot, eventData);
		}
	}
}
