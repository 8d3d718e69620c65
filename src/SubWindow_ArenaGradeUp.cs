/*
 * Grade change pop-up. The static isUp flag, set before opening, picks either the grade-up or the
 * grade-down effect and inits it with its text key; the other effect is hidden.
 */
using UnityEngine;
using System.Collections;

public class SubWindow_ArenaGradeUp : SubWindow
{
    /// <summary>
    /// Static and never reset here, so each open uses the last value that was set.
    /// </summary>
    public static bool isUp;

    public ArenaGradeEffect gradeUP;
    public ArenaGradeEffect gradeDown;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.arenaGradeUp;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        if(null != gradeUP)
        {
            UIMgr.SetActive(gradeUP.gameObject, isUp);

            if(isUp)
            {
                gradeUP.Init("ui_arena_grade_up");
            }
        }

        if(null != gradeDown)
        {
            UIMgr.SetActive(gradeDown.gameObject, !isUp);

            if(!isUp)
            {
                gradeDown.Init("ui_arena_grade_down");
            }
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
}
