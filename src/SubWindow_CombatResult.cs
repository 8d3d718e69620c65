/*
 * Shows the player's and the enemy's score groups from a finished battle, read from two static
 * properties that must be set before the window opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed partial class SubWindow_CombatResult : SubWindow {
    public ActorScoreSlotGroupUI playerSlotGroup;
    public ActorScoreSlotGroupUI enemySlotGroup;

    /// <summary>
    /// The two sides' scores of the last battle, set when it finishes (BattleHandle.DoFinishBattle).
    /// </summary>
    public static BattleActorScoreGroup playerScore { get; set; }
    public static BattleActorScoreGroup enemyScore { get; set; }

    protected override SubWindowType GetWindowType() {
        return SubWindowType.combatResult;
    }

    protected override void InitWindow() {
    }

    /// <summary>
    /// Both groups are filled on every opening, so the latest static scores are shown.
    /// </summary>
    protected override IEnumerator OnProcess_Open() {
        InitPlayerResult();
        InitEnemyResult();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        yield return null;
    }

    private void InitPlayerResult() {
        if (null != playerSlotGroup) {
            // The second argument is true for the player's group and false for the enemy's.
            playerSlotGroup.SetScoreData(playerScore, true);
        }
    }

    private void InitEnemyResult() {
        if (null != enemySlotGroup) {
            enemySlotGroup.SetScoreData(enemyScore, false);
        }
    }
}
