/*
 * Shows the current win-streak count, and while the pointer is held on this object, a popup about
 * the streak bonus. Init stores the streak and decides whether the popup may open, which requires
 * at least MinRecord. The popup closes on pointer up or on disable, and _isShow keeps Show and
 * Hide from toggling it twice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ArenaWinningStreakDesc : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	/// <summary> 연승 퍼센트 관련 인덱스 </summary>
    public GameObject popupUI;
	/// <summary> 레코드 텍스트 </summary>
    public LocalizeString recordText;
	/// <summary> 설명 텍스트 </summary>
    public LocalizeString descText;
	/// <summary> 다음설명 텍스트 </summary>
    public LocalizeString nextDescText;

    /// <summary>
    /// Streak needed before the popup can show. With 3, a streak of 2 shows nothing and a streak of
    /// 3 opens it.
    /// </summary>
    public int MinRecord = 3;
    public int MaxRecord = 10;

    private int _curRecord;
    private bool _isValidBuff;
    private bool _isShow;

    #region Monobehavior
    private void Awake()
    {
        // Starts hidden so _isShow, which starts false, matches the popup's real state.
        if ( null != popupUI)
            popupUI.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        // Closes a popup that was opened by a press if the object is disabled before the press
        // ends.
        Hide();
    }
    #endregion

    /// <summary>
    /// 지금 연승 수. MinRecord 연승부터 연승 보너스가 붙는다.
    /// </summary>
    public void Init(int _record)
    {
        _curRecord = _record;
        // Only decides future Show calls; a popup that is already open is not closed when the
        // streak drops.
        _isValidBuff = MinRecord <= _curRecord;

        if (null != recordText)
            recordText.SetCustomText(_curRecord.ToString());
    }

    #region Pointer Event
    public void OnPointerDown(PointerEventData eventData)
    {
        Show();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Hide();
    }
    #endregion

    #region Option
    private void Show()
    {
        if( _isValidBuff && !_isShow)
        {
            _isShow = true;

            if (null != popupUI)
                popupUI.gameObject.SetActive(true);
        }
    }

    private void Hide()
    {
        if( _isShow)
        {
            _isShow = false;

            if (null != popupUI)
                popupUI.gameObject.SetActive(false);
        }
    }
    #endregion
}
