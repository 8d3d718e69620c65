/*
 * Marks one difficulty as selected with an object and an effect; the effect is hidden while map
 * info is open and while the chat subwindow is open. These events are subscribed only while the
 * object is enabled.
 */
using UnityEngine;
using DefineSound.UI;

public partial class AdventrueDifficulty : MonoBehaviour
{
    public GameObject selectObj = null;
    public GameObject selectEffectObj = null;


    public void SetActive_Select(bool _active)
    {
        UIMgr.SetActive(selectObj, _active);

        SetActive_SelectEffect(_active);
    }

    private void SetActive_SelectEffect(bool _active)
    {
        UIMgr.SetActive(selectEffectObj, _active);
    }

    /// <summary>
    /// Opening map info hides the effect, and closing it shows the effect again.
    /// </summary>
    private void OnOpenMapInfo(bool _isOpen)
    {
        SetActive_SelectEffect(!_isOpen);
    }

    /// <summary>
    /// Other subwindow types leave the effect alone.
    /// </summary>
    private void OnOpenSubWindow(SubWindowType _subWindowType)
    {
        if (_subWindowType == SubWindowType.chat)
        {
            SetActive_SelectEffect(false);
        }
    }

    private void OnCloseSubWindow(SubWindowType _subWindowType)
    {
        // 채팅이 닫히면 선택 표시를 따라 효과를 되돌린다
        if (_subWindowType == SubWindowType.chat)
        {
            SetActive_SelectEffect(null != selectObj && selectObj.activeSelf);
        }
    }

    private void OnEnable()
    {
        AdventureDataMgr.eventOpenMapInfo += OnOpenMapInfo;

        UIMgr.eventOpenSubWindow += OnOpenSubWindow;
        UIMgr.eventClosedSubWindow+= OnCloseSubWindow;

    }

    private void OnDisable()
    {
        AdventureDataMgr.eventOpenMapInfo -= OnOpenMapInfo;

        UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
        UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
    }
}
