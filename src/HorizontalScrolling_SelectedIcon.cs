/*
 * Slides a horizontal scroll content so that a chosen icon lines up at a fixed slot, and slides it
 * back when the map list closes. Awake measures the content, its parent viewport and the span
 * between firstIcon and lastIcon. GetIconInterval turns an icon's position into the content x that
 * aligns it, SetScrollMove clamps that x to the scrollable range, and OnScrollContentPosition
 * eases there over scrollSpeed seconds. When a scenario is selected, the current x is saved so
 * that OnCloseMapList can return to it.
 */
using UnityEngine;
using System.Collections;

public partial class HorizontalScrolling_SelectedIcon : MonoBehaviour
{
	public RectTransform content;			// scroll content

	public RectTransform firstIcon;			// 타 아이콘 최초 position, icon align value 계산
	public RectTransform lastIcon;			// 타 아이콘 마지막 position, icon align value 계산
	public int iconAlignValue = 0;			// align 기본 값 (firstIcon, lastIcon 차이 만큼 균등하게 나눔, default = 0)
	public int iconAlignMaxValue = 4;		// align max value(lastIcon 기준 index = 3 but group count는 4개)
	public float iconAlignInterval = 30f;	// align 간격 -> firstIcon에서 + value

	public float scrollSpeed = 0.2f;		// scroll 이동 시간

	private RectTransform _groupTransform;

	private float _defaultScrollWidth = 0f;
	private float _defaultContentWidth = 0f;
	private float _contentWidth = 0f;

	private float _intervalMinWidth = 0f;
	private float _intervalMaxWidth = 0f;
	private float _firstIconPosX = 0f;
	private float _prevIconPosX = 0f;
	private float _endPosX = 0f;

	void Awake()
	{
		// Needs a child named "Group" directly under content; GetComponent is called on the
		// FindChild result without a check.
		_groupTransform = content.FindChild("Group").GetComponent<RectTransform>();
		_defaultContentWidth = content.sizeDelta.x;
		_defaultScrollWidth = content.parent.GetComponent<RectTransform>().sizeDelta.x;
		// How far the content can scroll left, e.g. content 1600 wide in a 1000 wide viewport
		// gives 600.
		_intervalMinWidth = (int)_defaultContentWidth - (int)_defaultScrollWidth;
		_firstIconPosX = GetIconInterval(firstIcon);
		float endIconPosX = GetIconInterval(lastIcon) - _firstIconPosX;
		// The absolute distance between the first and last icon's alignment offsets;
		// OnCloseMapList uses it as the threshold for the far-left end.
		_intervalMaxWidth = endIconPosX < 0f ? -endIconPosX : endIconPosX;
		_contentWidth = _intervalMaxWidth + _defaultScrollWidth;
	}

	void OnEnable()
	{
		AdventureDataMgr.eventCloseMapList += OnCloseMapList;
		AdventureDataMgr.eventSelectedScenarioIcon += OnSelectedIcon;
	}

	void OnDisable()
	{
		_prevIconPosX = 0f;
		AdventureDataMgr.eventCloseMapList -= OnCloseMapList;
		AdventureDataMgr.eventSelectedScenarioIcon -= OnSelectedIcon;
	}

	public void SetScrollMove(CombatIconUI _obj)
	{
		_endPosX = GetIconInterval(_obj.rectTransform);
		// Anchored x is 0 at the left edge and negative when scrolled, so a positive target clamps
		// to 0 and anything past minus (content − viewport) clamps to that end; e.g. with 1600 and
		// 1000, a target of -750 becomes -600.
		if(0f < _endPosX)
			_endPosX = 0f;
		else
		{
			float maxPosX = (_defaultContentWidth - _defaultScrollWidth) * -1f;
			if(_endPosX <= maxPosX)
				_endPosX = maxPosX;
		}
		
		StartCoroutine(OnScrollContentPosition(_endPosX, content));
	}

	/// <summary>
	/// SetScrollMove(CombatIconUI)와 같이, 아이콘이 정렬 위치에 오도록 스크롤한다.
	/// </summary>
	public void SetScrollMove(RectTransform _icon_transform)
	{
		_endPosX = GetIconInterval(_icon_transform);
		if(0f < _endPosX)
			_endPosX = 0f;
		else
		{
			float maxPosX = (_defaultContentWidth - _defaultScrollWidth) * -1f;
			if(_endPosX <= maxPosX)
				_endPosX = maxPosX;
		}

		StartCoroutine(OnScrollContentPosition(_endPosX, content));
	}

	/// <summary>
	/// 시나리오 선택: 맵 목록이 닫힐 때 돌아갈 위치를 기억하고 선택 아이콘으로 스크롤한다.
	/// </summary>
	void OnSelectedIcon(ScenarioIcon _icon)
	{
		if(null == _icon || null == _icon.rectTransform)
			return;

		_prevIconPosX = content.anchoredPosition.x;
		SetScrollMove(_icon.rectTransform);
	}

	IEnumerator OnScrollContentPosition(float _end_posX, RectTransform _rect_transform)
	{
		if(null != _rect_transform)
		{
			if(_end_posX != _rect_transform.anchoredPosition.x)
			{
				float factor = 0f;
				float posX = 0f;
				float startPosX = _rect_transform.anchoredPosition.x;

				while(factor < 1f)
				{
					// Each frame advances by at most 0.02 s, so after a slow frame the slide lags
					// instead of jumping; with scrollSpeed 0.2 it takes at least 10 frames.
					float _delta_time = Time.deltaTime > 0.02f ? 0.02f : Time.deltaTime;
					factor += _delta_time / scrollSpeed;
					factor = factor.Clamp01();

					// Interpolates from startPosX, taken before the loop, rather than from the
					// current position.
					posX = ExtendMath.Lerp(startPosX, _end_posX, factor);
					_rect_transform.anchoredPosition = new Vector2(posX, _rect_transform.anchoredPosition.y);

					yield return null;
				}
			}
		}
	}

	void OnCloseMapList()
	{
		// At the left edge it stays put; at or past -_intervalMaxWidth it goes to
		// -_intervalMinWidth, the far end of the default content; otherwise it returns to the x
		// saved when the icon was picked.
		if(0f == content.anchoredPosition.x)
			StartCoroutine(OnScrollContentPosition(0f, content));
		else if(content.anchoredPosition.x <= -_intervalMaxWidth)
			StartCoroutine(OnScrollContentPosition(-_intervalMinWidth, content));
		else
			StartCoroutine(OnScrollContentPosition(_prevIconPosX, content));
		
		// The content width is restored, and the Group child slides back to x 0 alongside the
		// content's own slide.
		content.sizeDelta = new Vector2(_defaultContentWidth, content.sizeDelta.y);
		StartCoroutine(OnScrollContentPosition(0f, _groupTransform));
	}

	private float GetIconInterval(RectTransform _transform)
	{
		// Once iconAlignValue reaches iconAlignMaxValue, no offset is computed; 0 is returned,
		// which SetScrollMove treats as the left edge.
		if(iconAlignMaxValue <= iconAlignValue)
			return 0f;

		float alignPosX = _transform.anchoredPosition.x + _transform.sizeDelta.x/2f;
		// The target centre is iconAlignValue/iconAlignMaxValue of the viewport width plus
		// iconAlignInterval; e.g. viewport 1000, value 0, max 4 and interval 30 give 30, so an
		// icon at x 500 with width 100 (centre 550) yields -520.
		float alignCenterPosX = (_defaultScrollWidth/((float)iconAlignMaxValue) * ((float)iconAlignValue)) + iconAlignInterval;
		float sldePositionX = alignCenterPosX - alignPosX;

		return sldePositionX;
	}
}
