/*
 * Main window for world team arena defense setup. Opening starts the hero list through
 * TeamArenaActorList.Init when one is assigned. Closing sets the lobby and escape flags back to
 * false.
 */
using System.Collections;

public class WorldTeamArenaDefenseWindow : MainWindow
{
  public TeamArenaActorList    actorList;  // 캐릭터 선택창
  public WorldTeamArenaTeamSelect   teamGroup;  // 팀원 선택창
  public LocalizeString        descText;   // 설명 텍스트
  public BattleTeamCombatPower[] powerArray;
  bool _isGotoLobby = false;
  bool _isEscape    = false;
  //---------------------------------------------------------------------------------------------------
  protected override WindowType GetWindowType()
  {
    return( WindowType.worldteamArenaDefense );
  }
  //---------------------------------------------------------------------------------------------------
  protected override void InitWindow()
  {
    return;
  }
  /// <summary>
  /// Fills the hero list; the team slots and powers follow the battle team events.
  /// </summary>
  protected override IEnumerator OnProcess_Open()
  {
    if (null != actorList)
    {
      // The hero list also reloads for the world team arena types, since its team-change handler
      // covers WorldTeamArena and WorldTeamArenaDefense.
      actorList.Init();
    }
    yield return null;
  }

  //---------------------------------------------------------------------------------------------------
  protected override IEnumerator OnProcess_Close()
  {
    _isGotoLobby = false;
    _isEscape    = false;
    yield return null;
  }
  //---------------------------------------------------------------------------------------------------
  
}
