/*
 * Drives the actor list on the combat preparation screen. The current battle team's members come
 * first, then the actors held in an ActorDataList that is filtered and sorted by level, combat or
 * grade. The dropdown picks the sort key through OnClickAlign, and the arrow flips that key's
 * direction, with one flag per key kept in _alignDown. Each of these asks the scroll content to
 * refresh. When the data list reports a change, NotifyChangedActorDataList recounts the team
 * members and resizes the scroll list. The per-item callback then maps each index to either a team
 * member or a list entry.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CombatPrepare_ActorList : MonoBehaviour, IActorDataHandler {

  /// <summary>
  /// Values 0 to 2 index _alignDown, which has exactly three slots, one direction flag per sort
  /// key.
  /// </summary>
  public enum CombatPrepareAlignType : int {
    Level,
    Combat,
    Grade,
  }

  #region Field
  public ActorIgnoreFilter       ActorListFilter;

  public DropDownMenuUI          dropdownMenu;
  public RotationArrowUpDown     actorAlign;
  public ScrollRect              actorScrollRect;

  // - Local
  private int  _teamIndex;
  private ScrollContent_ActorCardSlotUI _actorScrollContent;

  // - Field
  private          int                    _validActorCount;
  private          BattleTeamType         _teamType = BattleTeamType.End;
  private readonly ActorDataList          _actorDataList = new ActorDataList();
  /// <summary>
  /// Updated only by GetAlignType for a known index; OnClickAlignArrow flips the flag of this key.
  /// </summary>
  private          ActorDataAlignType     _alignType     = ActorDataAlignType.Level;
  private readonly bool[]                 _alignDown     = new bool[3];
  #endregion

  #region Method
  /// <summary>
  /// 캐릭터 데이터 리스트 갱신
  /// </summary>
  public void ReloadActorDataList() {
    if( null != _actorDataList ) {
      _actorDataList.ReloadActorList( true );
    }
  }

  // - Event
  /// <summary>
  /// 정렬 화살표 클릭
  /// </summary>
  public void OnClickAlignArrow() {
    // Only the current key's flag changes, so each key keeps its own direction when the user
    // switches between keys.
    switch( _alignType ) {
      case ActorDataAlignType.Level: {
        _alignDown[(int)CombatPrepareAlignType.Level] = !GetCombatPrepareAlignState(ActorDataAlignType.Level);
      }
      break;

      case ActorDataAlignType.Combat: {
        _alignDown[(int)CombatPrepareAlignType.Combat] = !GetCombatPrepareAlignState(ActorDataAlignType.Combat);
      }
      break;

      case ActorDataAlignType.Grade: {
        _alignDown[(int)CombatPrepareAlignType.Grade] = !GetCombatPrepareAlignState(ActorDataAlignType.Grade);
      }
      break;
    }

    var isDown = GetCombatPrepareAlignState(_alignType);
    if( null != actorAlign ) {
      actorAlign.SetRotationArrow( isDown );
    }

    if( null != _actorScrollContent ) {
      _actorScrollContent.TryListUpdate();
    }
  }
  #endregion

  private void ReflashListUI()
  {
    UpdateValidActorCount();
    if ( null != _actorScrollContent)
    {
      // Team members take the first indexes and the data list follows: 3 team members and 20
      // listed actors give 23 items, with item 3 being data list entry 0.
      int listCount = _validActorCount + _actorDataList.Count;
      _actorScrollContent.TryListUpdate(listCount);
    }
  }

  private void OnClickAlign(int _index) {
    if( null != _actorDataList ) {
      _actorDataList.curAlignType = GetAlignType( _index );

      var isDown = GetCombatPrepareAlignState(_actorDataList.curAlignType);
      if( null != actorAlign ) {
        actorAlign.SetRotationArrow( isDown );
      }

      if( null != _actorScrollContent ) {
        _actorScrollContent.TryListUpdate();
      }
    }
  }

  #region Event
  private void OnChangedBattleTeamMember( BattleTeamType _team_type ) {
    ReloadActorDataList();
  }

  private void OnChangedBattleTeamIndex( BattleTeamType _team_type, int _team_index = 0 ) {
    ReloadActorDataList();
  }
  #endregion

  /// <summary>
  /// Method : 정렬 상태 반환
  /// </summary>
  /// <param name="_align_type">정렬 타입</param>
  /// <returns>정렬 상태</returns>
  private bool GetCombatPrepareAlignState( ActorDataAlignType _align_type ) {
    switch( _align_type ) {
      case ActorDataAlignType.Level: {
        return _alignDown[(int)CombatPrepareAlignType.Level];
      }

      case ActorDataAlignType.Combat: {
        return _alignDown[(int)CombatPrepareAlignType.Combat];
      }

      case ActorDataAlignType.Grade: {
        return _alignDown[(int)CombatPrepareAlignType.Grade];
      }
    }

    // Any other sort type reads as false.
    return false;
  }

  /// <summary>
  /// Method : 윈도우와 데이터 정렬 매칭
  /// </summary>
  /// <param name="_win_align_type">윈도우 정렬 타입</param>
  /// <returns>데이터 정렬 타입</returns>
  private ActorDataAlignType GetAlignType( int _win_align_type )
  {
    switch ((CombatPrepareAlignType) _win_align_type)
    {
      case CombatPrepareAlignType.Level:
        // Each known index also records the key in _alignType, so the arrow toggles that same key;
        // an unknown index returns Level without changing _alignType.
        return _alignType = ActorDataAlignType.Level;
      case CombatPrepareAlignType.Combat:
        return _alignType = ActorDataAlignType.Combat;
      case CombatPrepareAlignType.Grade:
        return _alignType = ActorDataAlignType.Grade;
      default:
        return ActorDataAlignType.Level;
    }
  }

  #region MonoBehaviour
  private void Awake() {

    if (null != actorScrollRect)
    {
      _actorScrollContent = actorScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>();

      if (_actorScrollContent != null)
      {
        _actorScrollContent.eventItemUpdate = OnScrollUpdateActorListItem;
      }
    }
 
    if( _actorDataList != null ) {
      // A filter of None is replaced by CurrentTeam, and the Material actor class is passed to
      // HideActor before the list is built, sorted by level.
      if (ActorListFilter==ActorIgnoreFilter.None)
      {
        ActorListFilter = ActorIgnoreFilter.CurrentTeam;
      }

      var filterData = new ActorDataFilter();  
      filterData.HideActor( GDE_ActorClass.Material );
     
      _actorDataList.Init( ActorDataAlignType.Level, ActorListFilter, filterData );
      _actorDataList.SetHandler( this );
    }
  }

  /// <summary>
  /// Method : 비 활성화시 호출
  /// </summary>
  private void OnDisable() {
    // Ends the list's processing and detaches from the dropdown and team events; in C#, removing a
    // handler that is not attached has no effect.
    _actorDataList.EndProcess();

    dropdownMenu.eventClickBtn -= OnClickAlign;
    BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
    BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
  }
  #endregion
  public ActorDataList GetActorDataList() {
    return _actorDataList;
  }

  public void NotifyChangedActorDataList() {
    ReflashListUI();
  }

  /// <summary>
  /// 편성된 팀의 영웅 수: 목록 앞쪽에 팀 영웅이 먼저 온다.
  /// </summary>
  void UpdateValidActorCount() {
    // Counts filled slots only; with no current team or no actor array the count stays 0, and
    // every item then comes from the data list.
    _validActorCount = 0;
    BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
    if (null != team && null != team.actorArray) {
      for (int i = 0; i < team.actorArray.Length; ++i) {
        if (null != team.actorArray[i])
          ++_validActorCount;
      }
    }
  }

  /// <summary>
  /// 목록 항목: 앞쪽은 팀 영웅(팀 표시), 뒤쪽은 팀에 없는 영웅.
  /// </summary>
  void OnScrollUpdateActorListItem(int _index, ActorCardSlotUI _item) {
    if (null == _item)
      return;

    ActorData data = null;
    bool inTeam = _index < _validActorCount;
    if (inTeam) {
      BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
      int count = 0;
      // Walks the team array, skipping empty slots, until it reaches the _index-th filled one.
      // With slots [A, empty, B], index 1 yields B, because count is compared before it is
      // incremented.
      for (int i = 0; null != team && i < team.actorArray.Length; ++i) {
        if (null == team.actorArray[i])
          continue;
        if (count++ == _index) {
          data = team.actorArray[i];
          break;
        }
      }
    } else {
      data = _actorDataList.GetActorData(_index - _validActorCount);
    }

    // If no slot matches, data stays null and the item is initialised with null.
    _item.Init(data);
    _item.SetTeam(inTeam);
  }
}
