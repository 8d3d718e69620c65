/*
 * Sub-window with no open or close work of its own; its one button asks the SDK manager to switch
 * a guest account to a Hive login.
 */
using System.Collections;

public class Subwindow_HiveInterface : SubWindow
{
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.hiveinterface;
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

    public void OnClick_HiveLogin()
    {
        HiveSDKMgr.Instance.Call_GuestToHiveLogin();
    }
}
