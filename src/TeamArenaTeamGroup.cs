/*
 * One side of the arena match screen: a name line, an arena grade with points, and a list of team
 * slot groups looked up by index. Clear resets the name to empty, the grade and points to 0, and
 * clears every slot group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TeamArenaTeamGroup : MonoBehaviour
{
  public Text  nickName;                    // 자신의 닉네임
  public ArenaGradeUI      arenaGrade;                     // 아레나 계급
  public Text      point;                      // 포인트
  public List<TeamArenaSlotGroup> teamArenaSlotGroupList;   // 팀 그룹

  public void Clear()
  {
    SetNickName( 0, string.Empty );
    SetArenaGrade( 0, 0 );

    if( teamArenaSlotGroupList != null )
    {
      for( int i = 0, count = teamArenaSlotGroupList.Count; i < count; ++i )
      {
        teamArenaSlotGroupList[i].Clear();
      }
    }

  }
  

  public void SetArenaGrade( int _grade, int _point )
  {
    // 아레나 계급
    if( null != arenaGrade )
    {
      arenaGrade.SetGrade( _grade, 0 );
    }

    // 포인트
    if( null != point )
    {
      point.text = _point.ToString();
    }
  }

  public TeamArenaSlotGroup GetTeamArenaSlotGroupUI( int _index )
  {
    if( teamArenaSlotGroupList != null )
    {
      // An out-of-range index or a missing list returns null, which callers check.
      if( _index >= 0 && _index < teamArenaSlotGroupList.Count )
      {
        return teamArenaSlotGroupList[ _index ];
      }
    }

    return null;
  }

  public void SetNickName( int _level, string _nick_name )
  {
    if( null != nickName )
    {
      // A level of 0 or below shows only the name. Level 3 with "Name" gives "Lv.3 Name", while
      // Clear's level 0 with an empty name gives empty text.
      nickName.text = ( 0 < _level ) ? string.Format( "Lv.{0} {1}", _level, _nick_name ) : _nick_name;
    }
  }
}
