/*
 * Scrolling list of heroes for team arena setup, backed by an ActorDataList whose filter hides
 * Material class heroes. Awake configures the list and sets this component as its handler; Init
 * starts it and OnDisable ends it. After each change, heroes in the current battle team and any
 * Material heroes are removed before the scroll view is resized. Sorting takes a type from the
 * dropdown and a direction per type, and descending order is shown by reading the list back to
 * front. Team changes for the four team arena types reload the list.
 */
using UnityEngine;

public partial class TeamArenaActorList : MonoBehaviour, IActorDataHandler
{
  public DropDownMenuUI        dropdownMenu;   // 정렬 드롭다운 메뉴
  public RotationArrowUpDown   rotationArrow;  // 정렬 오름 내림 팩
  public ScrollContent_ActorCardSlotUI actorScrollContent;

  protected ActorDataList _actorDataList          = new ActorDataList();

  ActorDataAlignType _alignType = ActorDataAlignType.Level;
  /// <summary>
  /// Holds one ascending flag per sort type: index 0 is Level, 1 is Combat and 2 is Grade. All
  /// start false.
  /// </summary>
  bool[]             _alignUp     = new bool[ 3 ];

  //---------------------------------------------------------------------------------------------------
  public void Init()
  {
    _actorDataList.BeginProcess();
  }
  //---------------------------------------------------------------------------------------------------
  // 콘텐츠 항목 갱신
  void OnScrollUpdateActorListItem( int _item_index, ActorCardSlotUI _instance )
  {
    ActorData actor_data = GetActorData( _item_index );
    if( actor_data != null )
    {
      _instance.Init( actor_data, false, false, 0f );
      _instance.SetTeam( false );
    }
  }
  //---------------------------------------------------------------------------------------------------
  private ActorData GetActorData( int _index )
  {
    // With the flag set, rows are read from the end: for 10 heroes, row 0 shows entry 9 and row 9
    // shows entry 0.
    int find_index = ( GetCombatPrepareAlignState( _alignType ) )
                   ? _actorDataList.Count -1 - _index
                   : _index;

    return _actorDataList.GetActorData( find_index );
  }
  //---------------------------------------------------------------------------------------------------
  public void AddActorData( ActorData _actor_data )
  {
    if( _actor_data != null )
    {
      // Adding or removing resizes the scroll to the new count; null data is ignored.
      _actorDataList.InsertActor( _actor_data, false );
      actorScrollContent.TryListUpdate( _actorDataList.Count );
    }
  }
  //---------------------------------------------------------------------------------------------------
  public void RemoveActorData( ActorData _actor_data )
  {
    if( _actor_data != null )
    {
      _actorDataList.RemoveActorFromSerial( _actor_data.actorSerialID );
      actorScrollContent.TryListUpdate( _actorDataList.Count );
    }
  }
  //---------------------------------------------------------------------------------------------------
  public void OnClickAlignArrow()
  {
    switch( _alignType )
    {
    // Flips only the flag of the current sort type, so each type keeps its own direction.
    case ActorDataAlignType.Level:  _alignUp[ 0 ] = ! GetCombatPrepareAlignState( ActorDataAlignType.Level ); break;
    case ActorDataAlignType.Combat: _alignUp[ 1 ] = ! GetCombatPrepareAlignState( ActorDataAlignType.Combat ); break;
    case ActorDataAlignType.Grade:  _alignUp[ 2 ] = ! GetCombatPrepareAlignState( ActorDataAlignType.Grade ); break;
    default: break;
    }
    bool curUpState = GetCombatPrepareAlignState( _alignType );
    rotationArrow.SetRotationArrow( curUpState );
    // Called without a count, since flipping the direction keeps the same heroes.
    actorScrollContent.TryListUpdate();
  }
  private void OnClickAlign( int _index )
  {
    // GetAlignType also stores the chosen type in _alignType, which GetActorData and the arrow
    // rely on. An unknown index returns Level but leaves _alignType unchanged.
    _actorDataList.curAlignType = GetAlignType( _index );
    bool curUpState = GetCombatPrepareAlignState( _actorDataList.curAlignType );
    rotationArrow.SetRotationArrow( curUpState );
    actorScrollContent.TryListUpdate();
  }

  protected virtual void OnChangedBattleTeamMember( BattleTeamType _team_type )
  {
    // Changes to other team types are ignored.
    if( _team_type == BattleTeamType.TeamArena ||
        _team_type == BattleTeamType.TeamArenaDefense ||
        _team_type == BattleTeamType.WorldTeamArena ||
        _team_type == BattleTeamType.WorldTeamArenaDefense )
    {
      _actorDataList.ReloadActorList( true );
    }
  }

  bool GetCombatPrepareAlignState( ActorDataAlignType _align_type )
  {
    switch( _align_type )
    {
    case ActorDataAlignType.Level:  return _alignUp[ 0 ];
    case ActorDataAlignType.Combat: return _alignUp[ 1 ];
    case ActorDataAlignType.Grade:  return _alignUp[ 2 ];
    default: break;
    }

    // Unknown types count as not ascending, so their rows are read front to back.
    return false;
  }

  ActorDataAlignType GetAlignType( int _win_align_type )
  {
    switch( ( CombatPrepareAlignType ) _win_align_type )
    {
    case CombatPrepareAlignType.Level:  return( _alignType = ActorDataAlignType.Level  );
    case CombatPrepareAlignType.Combat: return( _alignType = ActorDataAlignType.Combat );
    case CombatPrepareAlignType.Grade:  return( _alignType = ActorDataAlignType.Grade  );
    }

    return ActorDataAlignType.Level;
  }

  //---------------------------------------------------------------------------------------------------
  void Awake()
  {
    if( null != actorScrollContent )
    {
      // Assigned with =, replacing any earlier item callback on the scroll content.
      actorScrollContent.eventItemUpdate = OnScrollUpdateActorListItem;
    }

    if( _actorDataList != null )
    {
      ActorDataFilter _filterData = new ActorDataFilter();
      // Material heroes are hidden by this filter and are also stripped in ApplyMaterialClass
      // after each change.
      _filterData.HideActor( GDE_ActorClass.Material );
      _actorDataList.Init( ActorDataAlignType.Level, ActorIgnoreFilter.None, _filterData);
      _actorDataList.SetHandler( this );
    }
  }
  //---------------------------------------------------------------------------------------------------
  void OnEnable()
  {
    dropdownMenu.eventClickBtn += OnClickAlign;
    BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
    BattleTeamMgr.eventReloadDeployTeam += OnReloadDeployTeam;
  }
  //---------------------------------------------------------------------------------------------------
  // 팀 자리에서 넣고 뺀 영웅(TeamArenaTeamSelect)도 목록에 바로 보인다
  void OnReloadDeployTeam()
  {
    OnChangedBattleTeamMember( BattleTeamMgr.Instance.currentTeamType );
  }
  //---------------------------------------------------------------------------------------------------
  void OnDisable()
  {
    _actorDataList.EndProcess();
    dropdownMenu.eventClickBtn -= OnClickAlign;
    BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
    BattleTeamMgr.eventReloadDeployTeam -= OnReloadDeployTeam;
  }

  void ApplyMaterialClass()
  {
    if( _actorDataList != null &&
        0 < _actorDataList.Count )
    {
      ActorData actorData = null;
      for( int i = 0; i < _actorDataList.Count; ++i )
      {
        actorData = _actorDataList.GetActorData( i );
        if( actorData != null &&
            actorData.actorScript != null &&
            actorData.actorScript.ClassType == GDE_ActorClass.Material )
        {
          _actorDataList.RemoveActorFromSerial( actorData.actorSerialID );
          // --i makes the loop read index i again after a removal, and Count is re-read on each
          // pass, so the loop follows the list as it shrinks.
          --i;
        }
      }
    }
  }

  public ActorDataList GetActorDataList()
  {
    return _actorDataList;
  }

  public void NotifyChangedActorDataList()
  {
    if( null != actorScrollContent )
    {
      // Team members are removed first and Material heroes second, so the count passed to the
      // scroll is the final one.
      ApplyTeamArenaMember();
      ApplyMaterialClass();
      actorScrollContent.TryListUpdate( _actorDataList.Count );
    }
  }

  //---------------------------------------------------------------------------------------------------
  /// <summary>
  /// 지금 팀에 든 영웅은 목록에서 뺀다.
  /// </summary>
  void ApplyTeamArenaMember()
  {
    BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
    if( team != null && team.actorSerialArray != null )
    {
      for( int i = 0; i < team.actorSerialArray.Length; ++i )
      {
        // Empty team slots hold ActorDataMgr.EmptyActorSerial and are skipped.
        if( ActorDataMgr.EmptyActorSerial != team.actorSerialArray[ i ] )
        {
          _actorDataList.RemoveActorFromSerial( team.actorSerialArray[ i ] );
        }
      }
    }
  }
}
