using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AttendanceWindow : SubWindow
{
    public static bool isClearAin = false;

    public Text attendanceCountText;
    public Color countTextColor;
    public AttendanceListItem[] attendanceItemArray;
    private bool _isTouch = false;

    //----------------------------------------------------
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.attendance;
    }

    //----------------------------------------------------
    protected override void InitWindow()
    {

    }

    //----------------------------------------------------
    protected override IEnumerator OnProcess_Open()
    {
        // Both branches wait for the touch delay and then exit. The first branch also clears
        // isClearAin, so the flag applies to a single opening only.
        while( true)
        {
            if(isClearAin)
            {
                yield return StartCoroutine(OnProcess_Touch());
                isClearAin = false;
                yield break;
            }
            else
            {
                yield return StartCoroutine(OnProcess_Touch());
                yield break;
            }    
        }
    }

    //----------------------------------------------------
    protected override IEnumerator OnProcess_Close()
    {
        // This close coroutine never finishes.
        while(true)
        {
            yield return null;
        }
    }

    //----------------------------------------------------
    public void OnClickClose()
    {
        // Close requests are ignored until OnProcess_Touch has waited one second.
        if( true == _isTouch )
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Waits one second after opening and then allows the window to be closed.
    /// </summary>
    private IEnumerator OnProcess_Touch()
    {
        yield return new WaitForSeconds(1.0f);
        _isTouch = true;
    }
}
