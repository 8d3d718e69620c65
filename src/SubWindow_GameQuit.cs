/*
 * Quit confirmation sub-window: one handler quits through GameMgr and another asks the SDK manager
 * to show its more-games page; opening and closing need no setup.
 */
using System.Collections;


/// <summary>
/// 게임의 퀴트여부를 확인하는 창입니다.
/// </summary>
public class SubWindow_GameQuit : SubWindow
{
    public void OnClick_GameQuit()
    {
        GameMgr.DoQuit();
    }

    public void OnClick_GameMore()
    {
        HiveSDKMgr.Instance.ShowSocial_MoreGame();
    }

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
        return SubWindowType.gamequit;
    }
}
