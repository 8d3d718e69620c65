/*
 * Wraps a Unity Toggle as one entry of a toggle group. It stores its index and one callback, and
 * on a pointer click passes its index to that callback and then raises the shared tutorial event.
 * State queries fall back to false when no Toggle is assigned. Lock and interactivity both act on
 * the Toggle's interactable flag.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// 토글 버튼 하나
/// </summary>
public partial class ToggleUI : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Static, so it is raised for clicks on any ToggleUI, after the group callback.
    /// </summary>
    public static event Action eventTutorialToggle;

    public UnityEngine.UI.Toggle toggle;
    public UnityEngine.UI.Image LockImage;

    public GameObject selectTextObj;
    public GameObject disableTextObj;

    public DefineSound.UI.UISoundType soundType;

    Action<int>     _notifyToggle = null;
    /// <summary>
    /// -1 until Init sets the position given by the group.
    /// </summary>
    int _toggleIndex = -1;

    /// <summary>
    /// Does nothing here; subclasses such as ToggleImageUI change images.
    /// </summary>
    public virtual void SetActiveToggleImage(bool _active)
    {

    }
    
   	public void SetToggleClickEvent(Action<int> _func)
    {
        _notifyToggle = _func;
    }

    public void Init(int _toggle_index)
    {
        _toggleIndex = _toggle_index;
    }

    public void SetLockImage(bool isLock)
    {
        if( LockImage != null )
            LockImage.gameObject.SetActive(isLock);

        // A locked toggle is made non-interactive, which also blocks the group from selecting it.
        SetInteractive(!isLock);
    }

    /// <summary>
    /// Shows exactly one of the two text objects, touching each only when its state differs.
    /// </summary>
    public void SetActiveToggleText(bool _active)
    {
        if(null != selectTextObj)
        {
            if (selectTextObj.activeSelf != _active)
            {
                selectTextObj.SetActive(_active);
            }
        }

        if (null != disableTextObj)
        {
            if (disableTextObj.activeSelf != !_active)
            {
                disableTextObj.SetActive(!_active);
            }
        }
    }

    public void SetToggleOn(bool _is_on)
    {
        if (null != toggle)
        {
            if (toggle.isOn != _is_on)
            {
                toggle.isOn = _is_on;
            }
        }
    }

    /// <summary>
    /// Tells the group which toggle was clicked; the tutorial hears every toggle click.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (null != _notifyToggle)
        {
            _notifyToggle(_toggleIndex);
        }

        if (null != eventTutorialToggle)
        {
            eventTutorialToggle();
        }
    }

    public bool IsOn()
    {
        if (null != toggle)
        {
            return toggle.isOn;
        }

        // No Toggle assigned counts as off.
        return false;
    }

    public void SetInteractive(bool _is_on)
    {
        if(null != toggle)
        {
            toggle.interactable = _is_on;
        }
    }

    public bool IsInteractive()
    {
        if(null != toggle)
        {
            return toggle.interactable;
        }

        // No Toggle assigned counts as not interactive, so groups never select it.
        return false;
    }
}
