/*
 * Resizes the scroll view when a side panel opens or closes beside it. Awake records the scroll's
 * starting x and size, the subtract width, and each side object's width less that width.
 * ChangeScrollSize shrinks the scroll by the panel width less the subtract width, and by any
 * other-side object still shown. For a left panel it also shifts the scroll right by that amount.
 * Closing puts back the start x and the default width less any other-side object shown.
 */
using UnityEngine;

public class ScrollSizeAlign : MonoBehaviour
{
    public GameObject leftObject;
    public GameObject rightObject;
    public RectTransform scrollRectTransform;
    public RectTransform subtractRectTransform;
    public float interval;

    private Vector2 _defaultSizeDelta = Vector2.zero;
    private float _scrollDefaultWidth;
    private float _scrollDefaultPosX;
    private float _subtractWidth;
    private float _rightObjWidth;
    private float _leftObjWidth;

    public void ChangeScrollSize(bool _is_open, float _width, bool _is_left)
    {
        if (null == scrollRectTransform)
        {
            return;
        }

        // Example: panel width 300 and subtract width 40 give 260.
        float subtractX = _width- _subtractWidth;

        if (_is_left)
        {
            // A left panel moves the scroll right by 260 in that example, and closing returns it
            // to the start x; right panels never move it.
            float posX = _is_open ? _scrollDefaultPosX + subtractX : _scrollDefaultPosX;

            scrollRectTransform.localPosition = new Vector3(posX, scrollRectTransform.localPosition.y, scrollRectTransform.localPosition.z);
        }

        // The interval is taken off only while open.
        float itv = _is_open ? interval : 0;

        float sizeX = GetSizeX(_is_open, subtractX, _is_left) - itv;

        scrollRectTransform.sizeDelta = new Vector2(sizeX, _defaultSizeDelta.y);
    }

    private float GetSizeX(bool _is_open, float _width, bool _is_left)
    {
        float subtractX = 0f;

        if (_is_open)
        {
            if (_is_left)
            {
                // Example: default 1000, width 260 and right object shown with net width 160 give
                // 580, then 570 after an interval of 10.
                subtractX = rightObject.activeSelf ? _defaultSizeDelta.x - _width - _rightObjWidth : _defaultSizeDelta.x - _width;
            }
            else if (!_is_left)
            {
                subtractX = leftObject.activeSelf ? _defaultSizeDelta.x - _width - _leftObjWidth : _defaultSizeDelta.x - _width;
            }
        }
        else
        {
            if (_is_left)
            {
                subtractX = rightObject.active ? _defaultSizeDelta.x - _rightObjWidth : _defaultSizeDelta.x;
            }
            else if (!_is_left)
            {
                subtractX = leftObject.activeSelf ? _defaultSizeDelta.x - _leftObjWidth : _defaultSizeDelta.x;
            }
        }

        return subtractX;
    }

    private void Awake()
    {
        if (null != scrollRectTransform)
        {
            _scrollDefaultWidth = scrollRectTransform.rect.width;
            _scrollDefaultPosX = scrollRectTransform.localPosition.x;
            _defaultSizeDelta = scrollRectTransform.sizeDelta;
        }

        if (null != subtractRectTransform)
        {
            _subtractWidth = subtractRectTransform.rect.width;
        }

        if (null != rightObject)
        {
            RectTransform rightRectTransform = rightObject.GetComponent<RectTransform>();

            // Net of the subtract width, matching how the panel width is reduced; both side
            // objects need a RectTransform.
            _rightObjWidth = rightRectTransform.rect.width - _subtractWidth;
        }

        if (null != leftObject)
        {
            RectTransform leftRectTransform = leftObject.GetComponent<RectTransform>();
            _leftObjWidth = leftRectTransform.rect.width - _subtractWidth;
        }

    }
}
