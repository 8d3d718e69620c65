using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 터치(클릭)를 받는 슬롯 : 눌리면 자신과 슬롯 종류를 듣는 쪽에 알린다
/// </summary>
public class TouchSlotUI : MonoBehaviour, IPointerClickHandler
{
	public static event Action<TouchSlotUI, PointerEventData> eventClick;

	public GameSlotType touchSlotType;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (null != eventClick)
		{
			eventClick(this, eventData);
		}
	}
}
