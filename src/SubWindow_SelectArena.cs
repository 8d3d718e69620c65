using System.Collections;
using GDS_ClientDefine;
using UnityEngine;

public partial class SubWindow_SelectArena : SubWindow
{
    public GameObject lockImageObj = null;
    public GameObject effectObj = null;

    public GameObject arenaObj = null;

    public GameObject teamArenaObj = null;

    public GameObject arenaMinorObj = null;

    public GameObject worldTeamArenaObj = null;

    /// <summary>
    /// Map IDs for each arena mode. They can be set in the inspector, and these are the default
    /// values.
    /// </summary>
    public int ArenaMapID = 1101;
    public int TeamArenaMapID = 1201;
    public int ArenaMinorMapID = 1102;
    public int WorldTeamArenaMapID = 1202;

    private int _teamArenaLevel;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.selectArena;
    }

    override protected void InitWindow()
    {
    }

    override protected IEnumerator OnProcess_Open()
    {
        // The lock image is shown while the account level is too low for team arena. Otherwise the
        // effect object is shown.
        SetActiveLock(false == Helper_Account.IsUnlockLevel(GDE_MapType.TeamArena));

        // This adds the handler on every open but close never removes it, so opening the window
        // again adds another handler.
        ButtonClickEvent.eventButtonClick += OnButtonClick;

        yield return null;
    }

    override protected IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    void SetActiveLock(bool _active)
    {
        if (null != lockImageObj)
        {
            lockImageObj.SetActive(_active);
        }

        if (null != effectObj)
        {
            effectObj.SetActive(!_active);
        }
    }
}
