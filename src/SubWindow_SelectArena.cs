/*
 * Arena picker. On open it shows a lock or an effect over the team arena depending on its unlock
 * level, and starts listening for button clicks. A click on one of four arena objects selects that
 * arena's map id for battle, opens its window and closes this one. The team and world team arenas
 * also require their unlock level.
 */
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
    /// Default map ids for each arena; as public fields they can be changed on the component.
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
        // The lock shows while team arena is locked; the effect takes its place once it unlocks.
        SetActiveLock(false == Helper_Account.IsUnlockLevel(GDE_MapType.TeamArena));

        ButtonClickEvent.eventButtonClick += OnButtonClick;

        yield return null;
    }

    override protected IEnumerator OnProcess_Close()
    {
        ButtonClickEvent.eventButtonClick -= OnButtonClick;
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

    /// <summary>
    /// 고른 아레나의 맵을 현재 전투로 하고 그 아레나 창을 연다. 잠긴 팀 대전은 열지 않는다.
    /// </summary>
    void OnButtonClick(GameObject _obj)
    {
        if (null == _obj)
            return;

        if (_obj == arenaObj)
            OpenArena(ArenaMapID, WindowType.singleArena);
        else if (_obj == arenaMinorObj)
            OpenArena(ArenaMinorMapID, WindowType.singleArenaMinor);
        else if (_obj == teamArenaObj && Helper_Account.IsUnlockLevel(GDE_MapType.TeamArena))
            OpenArena(TeamArenaMapID, WindowType.teamArena);
        else if (_obj == worldTeamArenaObj && Helper_Account.IsUnlockLevel(GDE_MapType.ArenaWorld))
            OpenArena(WorldTeamArenaMapID, WindowType.worldteamArena);
    }

    void OpenArena(int _map_id, WindowType _window_type)
    {
        // The click handler is removed here as well as on close, so no further click reaches it
        // once an arena is picked.
        ButtonClickEvent.eventButtonClick -= OnButtonClick;
        BattleHandle.SelectMap(_map_id);
        UIMgr.OpenWindow(_window_type);
        CloseWindow();
    }
}
