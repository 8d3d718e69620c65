/*
 * Match screen for the team arena. It shows the player's three teams of five, read from the
 * TeamArena battle team at index 0, beside the opponent's three teams from the
 * BattleHandle_TeamArena handler. Swap buttons show only while that handler reports it is ready
 * for the first battle. A swap exchanges two teams' slots and leader skills, then saves the team.
 * While open, any battle team member change redraws the player side; closing clears both sides and
 * unsubscribes.
 */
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
    InitTeamGroup_Player( playerGroup );
    InitTeamGroup_Enemy(  enemyGroup );
    // Checked once on open; the button group is not re-checked while the window stays open.
    UpdateUsableSwapButton();
    BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
    yield return null;
  }
  //---------------------------------------------------------------------------------------------------
  protected override IEnumerator OnProcess_Close()
  {
    if( null != playerGroup )
    {
      playerGroup.Clear();
    }
    
    if( null != enemyGroup )
    {
      enemyGroup.Clear();
    }

    BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
    yield return null;
  }

  /// <summary>
  /// Left empty, so escape runs no code in this window.
  /// </summary>
  protected override void OnEscapeProcess()
  {
  }

  // 팀 체인지 버튼
  public void SwapTeam1to2()
  {
    SwapTeam( 0, 1 );
  }
  public void SwapTeam2to3()
  {
    SwapTeam( 1, 2 );
  }

  private void OnChangedBattleTeamMember( BattleTeamType _team_type )
  {
    InitTeamGroup_Player( playerGroup );
  }

  //---------------------------------------------------------------------------------------------------
  const int TEAM_COUNT = 3;
  const int TEAM_SIZE = 5;

  static BattleHandle_TeamArena GetHandle()
  {
    // Casts the handler registered for the TeamArena map; the cast throws if the handler is of
    // another type.
    return ( BattleHandle_TeamArena )BattleHandle.GetBattleHandler( GDE_MapType.TeamArena );
  }

  /// <summary>
  /// 내 이름과 계급, 세 팀 (배틀 팀의 다섯 자리씩).
  /// </summary>
  private void InitTeamGroup_Player( TeamArenaTeamGroup _group )
  {
    if( null == _group )
    {
      return;
    }

    BattleHandle_TeamArena handle = GetHandle();
    _group.SetNickName( AccountMgr.Instance.level, AccountMgr.Instance.nickName );
    // Grade and score come from the handler, while level and nickname come from the account.
    _group.SetArenaGrade( handle.curGrade, handle.curScore );

    BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam( BattleTeamType.TeamArena, 0 );
    for( int i = 0; i < TEAM_COUNT; ++i )
    {
      TeamArenaSlotGroup slot_group = _group.GetTeamArenaSlotGroupUI( i );
      if( null != slot_group )
      {
        // A missing team passes null to every slot group, which blinds it.
        slot_group.SetActorSlotArray( ( null != team ) ? team.GetTeamActorData( i ) : null );
      }
    }
  }

  /// <summary>
  /// 상대 이름과 계급, 받은 세 팀.
  /// </summary>
  private void InitTeamGroup_Enemy( TeamArenaTeamGroup _group )
  {
    if( null == _group )
    {
      return;
    }

    BattleHandle_TeamArena handle = GetHandle();
    BattleUserAccountData enemy = handle.GetEnemyUserAccountData();
    // Without enemy data, the name and grade lines keep what they showed before, but the slot
    // groups are still filled.
    if( null != enemy )
    {
      _group.SetNickName( enemy.accountLevel, enemy.nickName );
      _group.SetArenaGrade( enemy.pvpGrade, enemy.pvpScore );
    }

    for( int i = 0; i < TEAM_COUNT; ++i )
    {
      TeamArenaSlotGroup slot_group = _group.GetTeamArenaSlotGroupUI( i );
      if( null != slot_group )
      {
        slot_group.SetActorSlotGroup( handle.GetEnemyActorGroup( i ) );
      }
    }
  }

  /// <summary>
  /// 첫 판이 시작되기 전에만 팀 순서를 바꿀 수 있다.
  /// </summary>
  private void UpdateUsableSwapButton()
  {
    UIMgr.SetActive( swapTeamBtnGroup, GetHandle().IsReadyForFirstBattle() );
  }

  /// <summary>
  /// 두 팀의 다섯 자리를 통째로 바꾸고 저장한다 (리더 스킬도 같이).
  /// </summary>
  private void SwapTeam( int _src_team, int _dst_team )
  {
    BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam( BattleTeamType.TeamArena, 0 );
    // The ready check repeats here, so a swap is refused after the first battle even if a button
    // was pressed.
    if( null == team || false == GetHandle().IsReadyForFirstBattle() )
    {
      return;
    }

    for( int i = 0; i < TEAM_SIZE; ++i )
    {
      // Team t's slot i sits at t * 5 + i, so swapping teams 1 and 2 exchanges slots 5 to 9 with
      // slots 10 to 14.
      team.Swap( _src_team * TEAM_SIZE + i, _dst_team * TEAM_SIZE + i );
    }
    DataStorage.Battle.SwapTeamArenaLeaderSkill( _src_team, _dst_team );
    BattleTeamMgr.Instance.TrySaveBattleTeam( team.teamType, team.teamIndex, team.actorSerialArray );
  }
}
