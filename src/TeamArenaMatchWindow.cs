using System.Collections;

public partial class TeamArenaMatchWindow : MainWindow
{
  public TeamArenaTeamGroup    playerGroup;      // 팀 명단 - 나
  public TeamArenaTeamGroup    enemyGroup;       // 팀 명단 - 상대
  public UnityEngine.GameObject      swapTeamBtnGroup; // 팀 체인지 버튼

  protected override WindowType GetWindowType()
  {
    return( WindowType.teamArenaMatch );
  }
  //---------------------------------------------------------------------------------------------------
  protected override void InitWindow()
  {
    return;
  }
  //---------------------------------------------------------------------------------------------------
  protected override IEnumerator OnProcess_Open()
  {
    // Both team groups are filled before the swap buttons are updated and before listening for
    // member changes.
    InitTeamGroup_Player( playerGroup );
    InitTeamGroup_Enemy(  enemyGroup );
    UpdateUsableSwapButton();
    BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
    yield return null;
  }
  //---------------------------------------------------------------------------------------------------
  protected override IEnumerator OnProcess_Close()
  {
    if( null != playerGroup )
    {
      // Groups are cleared on close, so stale teams never show on the next open.
      playerGroup.Clear();
    }
    
    if( null != enemyGroup )
    {
      enemyGroup.Clear();
    }

    // Removed from the static event so a closed window is not refreshed.
    BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
    yield return null;
  }

  /// <summary>
  /// Left empty, so the escape key does nothing in this window.
  /// </summary>
  protected override void OnEscapeProcess()
  {
  }

  // 팀 체인지 버튼
  public void SwapTeam1to2()
  {
    // Team indices are zero-based, so 0 and 1 are the first and second teams.
    SwapTeam( 0, 1 );
  }
  public void SwapTeam2to3()
  {
    SwapTeam( 1, 2 );
  }

  private void OnChangedBattleTeamMember( BattleTeamType _team_type )
  {
    // Only the player's side is rebuilt, because member changes affect only your own teams.
    InitTeamGroup_Player( playerGroup );
  }
}
