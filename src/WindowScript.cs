using UnityEngine;
using System.Collections;

/// <summary>
/// Window UI.
/// 메인, 서브 윈도우가 둘다 상속받아야 하는 부분.
/// </summary>
//최상위 윈도우 입니다.
public abstract class WindowUI : MonoBehaviour
{
    //프로세스 체에 대한 것을 코루틴 끝날때까지 기록 해주는 것.
    protected abstract void InitWindow();
    protected abstract IEnumerator OnProcess_Open();
    protected abstract IEnumerator OnProcess_Close();
    protected abstract void OnEscapeProcess();

    /// <summary>
    /// Holds the running open or close coroutine. It is never stopped, so a close started during an
    /// open runs alongside it.
    /// </summary>
    private IEnumerator _curProcess = null;

    public bool isVisible { get; set; }

    private bool _isInitWindow = false;

    //창 열기
    public void OpenWindow()
    {
        // isVisible becomes true before the open animation ends, so a second OpenWindow call
        // during opening does nothing.
        if( false == isVisible )
        {
            // 처음 열 때 한번 초기화
            if( false == _isInitWindow )
            {
                _isInitWindow = true;
                InitWindow();
            }

            // 닫혀 있는 상태 오픈
            gameObject.SetActive( true );
            // The GameObject is activated before the coroutine starts, because StartCoroutine
            // fails on an inactive object.
            _curProcess = OpenProcess();
            StartCoroutine( _curProcess );
        }
    }

    //창 닫기
    public void CloseWindowUI()
    {
        if( isVisible )
        {
            //열리고 있는 상태
            _curProcess = CloseProcess();
            StartCoroutine( _curProcess );
        }
    }

    //윈도우 오픈
    private IEnumerator OpenProcess()
    {
        isVisible = true;

        // Moves the window to the end of its parent's children so it draws above its siblings.
        transform.SetAsLastSibling();

        // Registers the escape handler on open. CloseProcess pops the same delegate, so the two
        // calls must stay paired.
        GameMgr.PushEscapeFunc( OnEscapeProcess );

        yield return StartCoroutine( OnProcess_Open() );

        _curProcess = null;
    }

    //윈도우 클로즈
    private IEnumerator CloseProcess()
    {
        // The close animation is not awaited, and the object is deactivated at once below. Unity
        // stops coroutines on a deactivated object, so OnProcess_Close can only run its first
        // step.
        StartCoroutine( OnProcess_Close() );

        isVisible = false;
        _curProcess = null;

        gameObject.SetActive( false );

        // Removes the handler pushed in OpenProcess.
        GameMgr.PopEscapeFunc( OnEscapeProcess );

        yield break;
    }

    public virtual void CloseWindow()
    {
        UIMgr.CloseWindow( this );
    }

    public virtual LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.Default_Window;
    }
}//end - Window UI


//================================================================================
//
// 메인 윈도우 (Window,Default_Window)
//
//================================================================================
/// <summary>
/// Main window.
///  
/// 로비뷰 전환과 연계 된 타입으로 메인 윈도우의 타입에 따라 로비뷰의 타입이 정해진다.
/// </summary>
public abstract class MainWindow : WindowUI
{
    //필요한 로비 정보들.
    //로비 정보들 - 맨위에 UI 각종 버튼
    //닫기 버튼(모든거 다 닫혀있어야 한다)
    public CloseUI closeBtn = null;
    /// <summary>
    /// Marks the window as an exception when reserved windows are removed.
    /// </summary>
    public bool isExceptReserve = false;//예약 삭제에서 예오 처리 할 것.

    protected abstract WindowType GetWindowType();
    public WindowType winType { get { return GetWindowType(); } }

    protected virtual void OnClickCloseButton()
    {
    }

    /// <summary>
    /// Escape closes the window; windows that must refuse or do more override this.
    /// </summary>
    protected override void OnEscapeProcess()
    {
        CloseWindow();
    }

}//end - MainWindow



//================================================================================
//
// 서브 윈도우 (SubWindow,팝업으로 띄우는 윈도우..)
//
//================================================================================
public abstract class SubWindow : WindowUI
{
	protected abstract SubWindowType GetWindowType();
	public SubWindowType winType { get { return GetWindowType(); } }
	/// <summary>
	/// Defaults to WindowType.none; subclasses override GetParentType to tie the popup to a main
	/// window.
	/// </summary>
	public WindowType parentType { get { return GetParentType(); } }

    protected virtual WindowType GetParentType()
    {
        return WindowType.none;
    }

    protected override void OnEscapeProcess()
    {
        CloseWindow();
    }

}//end - SubWindow



//================================================================================
//
// 튜토리얼 윈도우 (실제로 사용하진 않지만 필요해서...)
//
//================================================================================
/// <summary>
/// Tutorial window.
///
/// 필요. 로비 상태에 따른 튜토리얼이 필요하면..
///  
/// 튜토리얼에 대한 문제는 현재 구조에서 modal 구조라서 처리가 가능한데..
/// ====================
/// </summary>
public abstract class Tutorial : WindowUI
{
    /// <summary>
    /// This method will be called when user clicks on close button.
    /// </summary>
    protected virtual void OnClickCloseButton()
    {
    }
}
