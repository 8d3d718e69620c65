/*
 * Prepare window for team arena battles, holding the hero list, team selection, enter-battle
 * button and combat power views set in the inspector. It reports its window type and no lobby
 * view, and sets up the enter button during window init. It fills the hero list on open and resets
 * its two flags on close.
 */
using UnityEngine;
using System.Collections;

public class TeamArenaPrepareWindow : MainWindow
{
	public TeamArenaActorList actorList;
	public TeamArenaTeamSelect teamGroup;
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
        return WindowType.teamArenaPrepare;
    }

    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.None;
    }

    protected override void InitWindow()
    {
        if(null != enterBattleButton)
        {
            // The button is set up with no first or last argument and 2 seconds as its float
            // argument.
            enterBattleButton.Init(null, 2f, null);
        }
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
        // Both flags go back to false so a reopened window starts with them unset.
        _isGotoLobby = false;
        _isEscape = false;
        yield return null;
    }	
}
