/*
 * Prepare window for world team arena battles, holding the hero list, the world team selection,
 * the enter button and combat power views. It does no init work, fills the hero list on open and
 * resets its two flags on close.
 */
using UnityEngine;
using System.Collections;

public class WorldTeamArenaPerpareWindow : MainWindow
{
    public TeamArenaActorList actorList;
    public WorldTeamArenaTeamSelect teamGroup;
    public EnterBattleButton enterBattleButton;
    public BattleTeamCombatPower[] powerArray;
    //----------------------------------------------------------------
    private bool _isGotoLobby = false;
    private bool _isEscape = false;
    //========================================================================
    // protected
    //========================================================================
    protected override WindowType GetWindowType()
    {
        return WindowType.worldteamArenaPrepare;
    }

    protected override void InitWindow()
    {
    }

    /// <summary>
    /// Fills the hero list; the team slots and powers follow the battle team events.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        if (null != actorList)
        {
            actorList.Init();
        }
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // Both flags return to false so the next opening starts with them unset.
        _isGotoLobby = false;
        _isEscape = false;
        yield return null;
    }
}
