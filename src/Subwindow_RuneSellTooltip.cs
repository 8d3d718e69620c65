/*
 * Tooltip for the rune chosen for selling. While open it listens to three RuneDataMgr events and
 * closes itself when a rune is sold, when sell mode is turned off, or when the selection becomes
 * null. A new non-null selection redraws runeSetUI instead. The handlers are removed on close, so
 * a closed tooltip no longer reacts.
 */
using System.Collections;

public class Subwindow_RuneSellTooltip : SubWindow
{
  public RuneSetUI runeSetUI;

  protected override SubWindowType GetWindowType()
  {
    return( SubWindowType.sellrunetooltip );
  }
  //---------------------------------------------------------------------------------------------------
  protected override void InitWindow()
  {
    return;
  }
  //---------------------------------------------------------------------------------------------------
  protected override IEnumerator OnProcess_Open()
  {
    // Subscriptions are made on open, not in InitWindow, so they pair with the removals in
    // OnProcess_Close.
    RuneDataMgr.eventChangedSelectSellRuneData  += OnChangedSelectSellRuneData;
    RuneDataMgr.eventSellRune                   += OnSellRune;
    RuneDataMgr.eventChangedSellMode            += OnChangedSellMode;

    return SubWindowTransition.IE_WaitingForWindowClosed( this );
  }
  //---------------------------------------------------------------------------------------------------
  protected override IEnumerator OnProcess_Close()
  {
    RuneDataMgr.eventChangedSelectSellRuneData  -= OnChangedSelectSellRuneData;
    RuneDataMgr.eventSellRune                   -= OnSellRune;
    RuneDataMgr.eventChangedSellMode            -= OnChangedSellMode;

    yield return null;
  }

  /// <summary>
  /// The sold rune's set id is not used; any sale closes the tooltip.
  /// </summary>
  private void OnSellRune( int _rune_set_id )
  {
    CloseWindow();
  }

  private void OnChangedSellMode( bool _is_sell_mode )
  {
    if( _is_sell_mode == false )
    {
      CloseWindow();
    }
  }

  private void OnChangedSelectSellRuneData( RuneData _rune_data )
  {
    if( _rune_data == null )
    {
      CloseWindow();
    }
    else
    {
      if( null != runeSetUI )
      {
        runeSetUI.Init( _rune_data, false );
      }
    }
  }
}
