/*
 * Controls the sort panel of the hero list: the open and close buttons, a type-filter panel, and
 * arrows for level and combat-power order. The owner registers callbacks. An arrow click flips
 * that arrow and reports the new direction. Each panel change reports an open flag and a width for
 * the content to shift by, worked out from the button rect sizes cached in Awake. Enabling the
 * component closes the panel.
 */
using System;
using UnityEngine;

public class OwnsActorAlign : MonoBehaviour
{
    public GameObject alignOffBtn;
    public GameObject alignOpenBtn;
    public GameObject alignTypeBtn;
    public GameObject arrowLevel;
    public GameObject arrowCombat;

    /// <summary>
    /// Each setter replaces the previous callback, so each notification has one listener.
    /// </summary>
    private Action<bool> _notifyAlignLevel;
    private Action<bool> _notifyAlignCombatPower;
    private Action<bool, float> _notifyAlignUI;

    /// <summary>
    /// Cached in Awake. When the UI callback is set, the width calculations read them without null
    /// checks.
    /// </summary>
    private RectTransform _rectAlignOff;
    private RectTransform _rectAlignOPen;
    private RectTransform _rectAlignTypeOpen;

    bool _arrowUp = false;
    bool IsFilterType = false;

    void Awake()
    {
        if(null != alignOffBtn)
        {
            _rectAlignOff = alignOffBtn.GetComponent<RectTransform>();
        }

        if(null != alignOpenBtn)
        {
            _rectAlignOPen = alignOpenBtn.GetComponent<RectTransform>();
        }

        if(null != alignTypeBtn)
        {
            _rectAlignTypeOpen = alignTypeBtn.GetComponent<RectTransform>();
        }
    }


    void OnEnable()
    {
        // Closing the panel here also forces the type panel shut.
        OnClickAlignUI(false);
    }

    public void SetAlignLevelEvent(Action<bool> _func)
    {
        _notifyAlignLevel = _func;
    }

    public void SetAlignCombatPowerEvent(Action<bool> _func)
    {
        _notifyAlignCombatPower = _func;
    }

    public void SetAlignUIEvent(Action<bool, float> _func)
    {
        _notifyAlignUI = _func;
    }

    public void OnClickAlignUI(bool _open)
    {
        SetAlignActive(_open);

        if (_open == false)
        {
            // Closing the sort panel also closes the filter panel through the forced-close path.
            OnClickAlignTypeUI(true);
        }

        if (null != _notifyAlignUI)
        {
            // For example, an open button 300 wide and an off button 80 wide give 220 when opening
            // and 80 when closing.
            float contentPosValue = _open ? _rectAlignOPen.sizeDelta.x - _rectAlignOff.sizeDelta.x : _rectAlignOff.sizeDelta.x;
            _notifyAlignUI(_open, contentPosValue);
        }
    }

    public void OnClickAlignTypeUI(bool _open)
    {
        // The flag toggles on each call, but _open true always forces it to false. So true means
        // close, and false means toggle.
        IsFilterType = IsFilterType ? false : true;

        if(_open)
        {
            IsFilterType = false;
        }

        SetAlignTypeOpen(IsFilterType);

        if (null != _notifyAlignUI)
        {
            // For example, a type panel 200 wide at x 50, an open button 300 wide and an off
            // button 80 wide give 200+50-300-80-80-40 = -250 when the filter is open, and 220 when
            // it is closed.
            float contentPosValue = IsFilterType ?
                                _rectAlignTypeOpen.sizeDelta.x + _rectAlignTypeOpen.localPosition.x - _rectAlignOPen.sizeDelta.x 
                                                    - _rectAlignOff.sizeDelta.x - _rectAlignOff.sizeDelta.x - _rectAlignOff.sizeDelta.x / 2 : 
                                _rectAlignOPen.sizeDelta.x - _rectAlignOff.sizeDelta.x; 
            // The open flag passed is always true here, because the sort panel stays open while
            // the filter panel changes.
            _notifyAlignUI(true, contentPosValue);
        }
    }

    public void OnClick_AlignLevel()
    {
        SetRotationArrow(arrowLevel);

        if (null != _notifyAlignLevel)
        {
            // _arrowUp is the value SetRotationArrow just worked out.
            _notifyAlignLevel(_arrowUp);
        }
    }

    public void OnClick_AlignCombatPower()
    {
        SetRotationArrow(arrowCombat);

        if (null != _notifyAlignCombatPower)
        {
            _notifyAlignCombatPower(_arrowUp);
        }
    }

    /// <summary>
    /// OnClick전에 실행하여 상태값을 지정.
    /// </summary>
    public void OnClick_AlignArrow(bool _isUp)
    {
        // Only the level arrow is rotated, and _arrowUp is left unchanged.
        var rotationValue = _isUp ? 180 : 0;
        arrowLevel.transform.localRotation = Quaternion.Euler(0, 0, rotationValue);
    }

    private void SetRotationArrow(GameObject _arrow_obj)
    {
        if (null != _arrow_obj)
        {
            var rotationValue = _arrow_obj.transform.localEulerAngles.z;
            // Any z above 0, such as 180, resets the arrow to 0, otherwise it goes to 180; the int
            // cast makes 0.5 count as 0. _arrowUp is true when the new angle is 0. An arrow at 0
            // goes to 180 with _arrowUp false, and one at 180 goes to 0 with _arrowUp true.
            rotationValue = (0 < (int)rotationValue) ? 0 : 180;
            _arrow_obj.transform.localRotation = Quaternion.Euler(0, 0, rotationValue);
            _arrowUp = ((0 >= (int)rotationValue) ? true : false);
        }
    }

    /// <summary>
    /// 정렬 버튼 열고,닫기
    /// </summary>
    private void SetAlignActive(bool _open)
    {
        UIMgr.SetActive(alignOpenBtn, _open);
        UIMgr.SetActive(alignOffBtn, !_open);
    }

    private void SetAlignTypeOpen(bool _open)
    {
        if(null != alignTypeBtn)
        {
            alignTypeBtn.SetActive(_open);
        }
    }
}
