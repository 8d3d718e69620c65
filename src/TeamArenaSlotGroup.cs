/*
 * One team's row of slots on the arena match screen. Given hero data, it shows the slot group and
 * hides the blind cover. Given null, it clears and hides the slots and shows the cover instead.
 * Enemy teams arrive as BattleActorDataGroup and the player's as an ActorData array.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamArenaSlotGroup : MonoBehaviour
{
  public BattleActorSlotGroupUI actorSlotGroup;
  /// <summary>
  /// Shown exactly when the slot group is hidden.
  /// </summary>
  public GameObject blindGroup;     // 블라인드 처리된 Actor들을 모아놓은 Object

  public GameObject battleResult;       // 전투 결과 오브젝트
  public Image battleResultImage;       // 전투 결과 이미지
  public WinAndLoseUI winAndLoseUIPrefab;

  public void Clear()
  {
    // Hides the result first, then blinds the row by passing null.
    SetVisible_BattleResult( false );
    SetActorSlotGroup( null );
  }
  
  public void SetActorSlotGroup( BattleActorDataGroup _group )
  {
    if( actorSlotGroup != null )
    {
      if( _group != null )
      {
        SetBlind( false );
        actorSlotGroup.gameObject.SetActive( true );
        actorSlotGroup.Init( _group, false, false );
      }
      else
      {
        SetBlind( true );
        actorSlotGroup.Clear();
        actorSlotGroup.gameObject.SetActive( false );
      }
    }
  }

  public void SetActorSlotArray( ActorData[] _data_array )
  {
    if( actorSlotGroup != null )
    {
      if( _data_array != null )
      {
        SetBlind( false );
        actorSlotGroup.gameObject.SetActive( true );
        actorSlotGroup.Init( _data_array );
      }
      else
      {
        SetBlind( true );
        actorSlotGroup.Clear();
        actorSlotGroup.gameObject.SetActive( false );
      }
    }
  }

  public void SetVisible_BattleResult( bool _is_visible )
  {
    if( battleResult != null )
    {
      battleResult.gameObject.SetActive( _is_visible );
    }
  }

  /// <summary>
  /// Only swaps the sprite; showing it takes a separate SetVisible_BattleResult call.
  /// </summary>
  public void SetBattleResult( bool _is_win )
  {
    if( winAndLoseUIPrefab != null && battleResultImage != null )
    {
      battleResultImage.sprite = winAndLoseUIPrefab.GetSprite( _is_win );
    }
  }

  void SetBlind( bool _is_blind )
  {
    if( blindGroup != null )
    {
      blindGroup.SetActive( _is_blind );
    }
  }
}
