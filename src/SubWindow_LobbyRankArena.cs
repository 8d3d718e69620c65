/*
 * Lobby window for arena rankings. Opening hooks the static toggle event, selects the first toggle
 * and starts the rank group on the single arena list. A toggle change switches the arena type and
 * scrolls back to the start; closing unhooks the event and the row callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubWindow_LobbyRankArena : SubWindow
{
    public ToggleGroupUI toggleGroupUI;
    public ArenaRankGroupUI arenaRankGroup;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.rankArena;
    }

    protected override void InitWindow()
    {
        
    }

    protected override IEnumerator OnProcess_Open()
    {
        if (toggleGroupUI != null)
        {
            ToggleGroupUI.eventClickToggle += OnChangedToggleEvent;
            toggleGroupUI.SetToggleOnIndex(0);
        }

        if ( arenaRankGroup != null )
        {
            arenaRankGroup.SetInit();
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        if( toggleGroupUI != null)
        {
            ToggleGroupUI.eventClickToggle -= OnChangedToggleEvent;
        }
        if ( arenaRankGroup != null)
        {
            arenaRankGroup.SetClose();
        }

        yield return null;
    }
    

    void OnChangedToggleEvent(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
        // The toggle event is static and shared, so clicks from other groups are filtered out.
        if (_groupUI != toggleGroupUI)
            return;

        if (_prev_index == _cur_index)
            return;

        if (_cur_index == -1)
            return;

        if (arenaRankGroup != null)
        {
            // The toggle index is cast straight to the rank type, so toggle order must follow the
            // enum order.
            arenaRankGroup.TryUpdateRankList((eToggleRankType)_cur_index);
            arenaRankGroup.SetScrollViewInit();
        }
    }
}
