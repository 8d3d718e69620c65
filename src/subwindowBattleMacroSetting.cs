/*
 * Sub window that, each time it opens, builds one MacroSlot for each filled actor of the stored
 * battle team and hands the slots to MacroDefenseGroup. The team, team index and arena flag are
 * static fields read on open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class subwindowBattleMacroSetting : SubWindow
{
    public MacroActorInfo MacroDefenseGroup;
    private MacroSlot _macroSlot;
    private static int _teamIndex;
    private static bool _teamArena;
    private static BattleTeamType _battleTeamType;

    private static BattleTeam _battleTeam = null;

    private readonly List<MacroSlot> _macroSlots = new List<MacroSlot>();

    protected override void InitWindow()
    {
        
    }

    protected override IEnumerator OnProcess_Open()
    {
        InitActorTeamDataSetting();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.arenaTeamMacroSkill;
    }

    private void InitActorTeamDataSetting()
    {
        if (_battleTeam.IsEmpty())
        {
            return;
        }
        int max = _battleTeam.actorArray.Length;
        int startIndex = 0, endIndex = max;

        // Slots are rebuilt from scratch on every open.
        _macroSlots.Clear();
        if (_teamArena)
        {
            // In arena mode each team takes five actor slots, so team index 1 covers slots 5 to 9;
            // otherwise the whole array is used.
            startIndex = 5* _teamIndex;
            endIndex = startIndex + 5;
        }
        for (int i = startIndex; i < endIndex; i++)
        {
            // Empty actor slots get no MacroSlot, so the list can be shorter than the range.
            if (_battleTeam.actorArray[i] == null)
            {
                continue;
            }
            _macroSlot = new MacroSlot();
            _macroSlot.Init(_battleTeam.actorArray[i].actorScript, _battleTeam.actorArray[i].actorSerialID);
            _macroSlots.Add(_macroSlot);
        }
        MacroDefenseGroup.Init(_macroSlots);
    }
}
