using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 화면 터치 입력을 읽어 알린다
///
/// - 첫 번째 손가락(0)의 시작/이동/끝 : (단계, 손가락 id, 현재 x, y, 시작점부터 거리 x, y)
/// - 거의 움직이지 않고 뗀 터치는 클릭 : (손가락 id, x, y)
/// </summary>
public class TouchEvent : MonoBehaviour
{
	public static event Action<TouchPhase, int, float, float, float, float> eventBegin0;
	public static event Action<TouchPhase, int, float, float, float, float> eventMove0;
	public static event Action<TouchPhase, int, float, float, float, float> eventEnd0;
	public static event Action<int, float, float> eventClick;

	private const float CLICK_DISTANCE = 10.0f;		// 이 거리(픽셀) 안에서 떼면 클릭

	private Vector2 _beginPosition;

	/// <summary>
	/// 지금 손가락이 UI 위에 있는지
	/// </summary>
	public static bool IsPointerOverUI()
	{
		return null != EventSystem.current && EventSystem.current.IsPointerOverGameObject();
	}

	private void Update()
	{
		if (0 < Input.touchCount)
		{
			ProcessFirstTouch(Input.GetTouch(0));
		}
	}

	private void ProcessFirstTouch(Touch _touch)
	{
		if (TouchPhase.Began == _touch.phase)
		{
			_beginPosition = _touch.position;
		}

		Vector2 dist = _touch.position - _beginPosition;
		Action<TouchPhase, int, float, float, float, float> handler = null;
		switch (_touch.phase)
		{
		case TouchPhase.Began:		handler = eventBegin0;	break;
		case TouchPhase.Moved:		handler = eventMove0;	break;
		case TouchPhase.Ended:
		case TouchPhase.Canceled:	handler = eventEnd0;	break;
		}

		if (null != handler)
		{
			handler(_touch.phase, 0, _touch.position.x, _touch.position.y, dist.x, dist.y);
		}

		if (TouchPhase.Ended == _touch.phase && dist.magnitude < CLICK_DISTANCE && null != eventClick)
		{
			eventClick(0, _touch.position.x, _touch.position.y);
		}
	}
}
