using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed partial class SubWindow_CombatResult : SubWindow {
    public ActorScoreSlotGroupUI playerSlotGroup;
    public ActorScoreSlotGroupUI enemySlotGroup;

    protected override SubWindowType GetWindowType() {
        return SubWindowType.combatResult;
    }

    protected override void InitWindow() {
    }

    /// <summary>
    /// Player scores are filled before enemy scores when the window opens.
    /// </summary>
    protected override IEnumerator OnProcess_Open() {
        InitPlayerResult();
        InitEnemyResult();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        yield return null;
    }
}
