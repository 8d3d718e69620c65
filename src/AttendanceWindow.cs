/*
 * Attendance sub-window: it shows the number of checked days and one item per attendance-sheet
 * row, sorted by ID. Opening fills the items, then waits one second before OnClickClose is allowed
 * to close the window. The static isClearAin flag marks today's check as new, which makes that
 * day's item play its clear animation. Opening resets the flag after the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AttendanceWindow : SubWindow
{
    /// <summary>
    /// Read by SetAttendance to pick today's animated item, and set back to false once the open
    /// wait ends.
    /// </summary>
    public static bool isClearAin = false;

    public Text attendanceCountText;
    public Color countTextColor;
    public AttendanceListItem[] attendanceItemArray;
    /// <summary>
    /// Stays false for the first second after opening, so early close taps are ignored.
    /// </summary>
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
        SetAttendance();

        while( true)
        {
            if(isClearAin)
            {
                yield return StartCoroutine(OnProcess_Touch());
                // Because the flag is cleared here, opening the window again without setting it
                // shows today's item as not new.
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
        while(true)
        {
            yield return null;
        }
    }

    //----------------------------------------------------
    public void OnClickClose()
    {
        if( true == _isTouch )
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// One item a day of the attendance sheet (id order); checked days are cleared, today's plays
    /// its clear when the check is new.
    /// </summary>
    private void SetAttendance()
    {
        int count = GameEventMgr.Instance.attendanceCount;
        if (null != attendanceCountText)
        {
            attendanceCountText.text = count.ToString();
            attendanceCountText.color = countTextColor;
        }

        List<GDS_ClientDefine.GDS_Check_Attendance> scripts = new List<GDS_ClientDefine.GDS_Check_Attendance>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Check_AttendanceMgr>().DataList.Values);
        scripts.Sort((GDS_ClientDefine.GDS_Check_Attendance _left, GDS_ClientDefine.GDS_Check_Attendance _right) => _left.ID.CompareTo(_right.ID));

        // A null item array draws nothing. Array slots beyond the sheet's row count are hidden.
        for (int i = 0; null != attendanceItemArray && i < attendanceItemArray.Length; ++i)
        {
            UIMgr.SetActive(attendanceItemArray[i].gameObject, i < scripts.Count);
            // Day i+1 is cleared when i < count. With count 3, items 0–2 (days 1–3) are cleared,
            // and item 2 is today only while isClearAin is set.
            if (i < scripts.Count)
                attendanceItemArray[i].Init(scripts[i], i + 1, i < count, i == count - 1 && isClearAin);
        }
    }

    private IEnumerator OnProcess_Touch()
    {
        yield return new WaitForSeconds(1.0f);
        _isTouch = true;
    }
}
