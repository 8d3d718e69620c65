using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 버튼 클릭을 알린다. 한 번 누른 뒤 잠시(OnProcess_Delay) 다른 클릭을 받지 않아 연타를 막는다
/// </summary>
public class ButtonClickEvent : MonoBehaviour, IPointerClickHandler
{
	public static event Action<GameObject> eventButtonClick;

	private const float CLICK_DELAY_TIME = 0.5f;

	private static float _delayEndTime = 0.0f;		// 이 시각(실시간)까지 클릭을 받지 않는다

	public void OnPointerClick(PointerEventData eventData)
	{
		if (Time.realtimeSinceStartup < _delayEndTime)
		{
			return;
		}

		if (null != eventButtonClick)
		{
			eventButtonClick(gameObject);
		}
	}

	/// <summary>
	/// 클릭을 잠시 막는다. 도중에 멈춰도 막는 시간은 그대로 끝난다
	/// </summary>
	public static IEnumerator OnProcess_Delay()
	{
		_delayEndTime = Time.realtimeSinceStartup + CLICK_DELAY_TIME;
		while (Time.realtimeSinceStartup < _delayEndTime)
		{
			yield return null;
		}
	}
}
