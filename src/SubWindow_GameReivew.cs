/*
 * Sub-window of type gamereview with no behaviour beyond its type; opening and closing each just
 * wait one frame.
 */
using System.Collections;


public class Subwindow_GameReivew : SubWindow
{
    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.gamereview;
    }
}
