/*
 * Scrolls a vertical content RectTransform so a chosen icon lines up with an alignment line,
 * animating the content's anchored y. Awake records the content and viewport heights and the
 * derived bounds, so it has to run before any scroll. SetScrollMove gets the target offset from
 * GetIconInterval, clamps it between 0 and the negative of content height minus viewport height,
 * and runs a short lerp coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// * 오브젝트 정렬
public class VerticalScrolling_SelectedIcon : MonoBehaviour {

    public RectTransform    content;
    public RectTransform    firstIcon;
    public RectTransform    lastIcon;

    /// <summary>
    /// Alignment slot out of iconAlignMaxValue; the line sits at viewport height / max × value +
    /// iconAlignInterval.
    /// </summary>
    public int              iconAlignValue;
    public int              iconAlignMaxValue    = 4;
    public float            iconAlignInterval    = 30f;

    /// <summary>
    /// Scroll duration in scaled time; with frames of 0.02 s or longer, 0.2 finishes in 10 frames.
    /// </summary>
    public float            scrollSpeed          = 0.2f;

    private RectTransform   _groupTransform;

    private float           _defaultScrollHeight = 0;
    private float           _defaultContentHeight = 0;
    private float           _contentHeight = 0;

    private float           _intervalMinHeight  = 0;
    private float           _intervalMaxHeight  = 0;

    private float           _firstIconPosY      = 0;
    private float           _prevIconPosY       = 0;
    private float           _endPosY            = 0;

    public void SetScrollMove(RectTransform _obj) {
        // E.g. viewport 800, max 4, value 1 and interval 30 give a line at 230; an icon at y 300
        // with height 100 gives 350, so the target is 230 - 350 = -120.
        _endPosY = GetIconInterval(_obj);
        // * 초기 연결
        if(0 < _endPosY) {
            _endPosY = 0;
        }
        else {
            // Lowest allowed offset, e.g. content 2000 and viewport 800 give -1200, and any target
            // at or below it is clamped there.
            float _content_interval = (_defaultContentHeight - _defaultScrollHeight) * -1f;
            // * 아래 연결
            if(_endPosY <= _content_interval) {
                _endPosY = _content_interval;
            }
        }
        StartCoroutine(OnScrollContentPosition(_endPosY, content));
    }

    /// <summary>
    /// 고른 아이콘(층)으로 스크롤한다.
    /// </summary>
    public void OnSelectedIcon(RectTransform _obj) {
        // Saved so OnCloseMapList can return to where the content stood before this jump.
        _prevIconPosY = content.anchoredPosition.y;
        SetScrollMove(_obj);
    }

    private IEnumerator OnScrollContentPosition(float _end_posY, RectTransform _rect_transform) {
        if(null != _rect_transform) {
            // When the content is already at the target, no frames are spent.
            if(_end_posY != _rect_transform.anchoredPosition.y) {
                float _lerp_time = 0f, _lerp_y = 0f;
                float _start_posY = _rect_transform.anchoredPosition.y;
                while(_lerp_time < 1f) {
                    // Each step is capped at 0.02 s so one long frame cannot skip most of the
                    // animation.
                    float _delta_time = (Time.deltaTime > 0.02f) ? 0.02f : Time.deltaTime;
                    _lerp_time += _delta_time / scrollSpeed;
                    _lerp_time = ExtendMath.Clamp01(_lerp_time);
                    _lerp_y = ExtendMath.Lerp(_start_posY, _end_posY, _lerp_time);
                    _rect_transform.anchoredPosition = new Vector2(_rect_transform.anchoredPosition.x, _lerp_y);
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// A content at 0 stays at 0, one at or below -_intervalMaxHeight goes to -_intervalMinHeight,
    /// and any other goes back to the position saved by OnSelectedIcon. The content height is then
    /// restored and the Group child scrolls back to 0.
    /// </summary>
    private void OnCloseMapList() {
        if(content.anchoredPosition.y == 0) {
            StartCoroutine(OnScrollContentPosition(0f, content));
        }
        else if(content.anchoredPosition.y <= -_intervalMaxHeight) {
            StartCoroutine(OnScrollContentPosition(-_intervalMinHeight, content));
        }
        else {
            StartCoroutine(OnScrollContentPosition(_prevIconPosY, content));
        }
        content.sizeDelta = new Vector2(content.sizeDelta.x, _defaultContentHeight);
        StartCoroutine(OnScrollContentPosition(0f, _groupTransform));
    }

    private float GetIconInterval(RectTransform _transform) {
        // At or past the maximum slot the offset is 0, so no scroll happens.
        if(iconAlignMaxValue <= iconAlignValue) {
            return 0f;
        }
        float _current_y = _transform.anchoredPosition.y + (_transform.sizeDelta.y / 2f);
        float _interval = (_defaultScrollHeight / (iconAlignMaxValue)) * iconAlignValue + iconAlignInterval;
        return _interval - _current_y;
    }

    void OnEnable() {

    }

    void OnDisable() {
        // Dropping the saved position makes a later restore without a new selection go to 0.
        _prevIconPosY = 0f;
    }

    private void Awake() {
        // Needs a child named Group under content, and uses content's parent RectTransform height
        // as the viewport height.
        _groupTransform = content.transform.FindChild("Group").GetComponent<RectTransform>();
        _defaultContentHeight = content.sizeDelta.y;
        _defaultScrollHeight = content.transform.parent.GetComponent<RectTransform>().sizeDelta.y;

        // The int casts truncate both heights before subtracting, e.g. 2000.7 and 800.4 give 1200.
        _intervalMinHeight = (int)_defaultContentHeight - (int)_defaultScrollHeight;

        _firstIconPosY      = GetIconInterval(firstIcon);

        // Distance between the first and last icon offsets, kept non-negative; OnCloseMapList
        // compares the content position against it.
        float _lastIconPosY = GetIconInterval(lastIcon) - _firstIconPosY;
        _intervalMaxHeight  = (_lastIconPosY < 0f) ? -_lastIconPosY : _lastIconPosY;

        _contentHeight      = _intervalMaxHeight + _defaultScrollHeight;
    }
}
