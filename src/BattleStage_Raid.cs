/*
 * Runs a raid stage with the raid UI and a GameDB raid time limit, using the same first-start,
 * next-field and continue flow as the dungeon stage. The first battle waits 0.1 s, spawns the
 * current field's actors and starts; later fields move the players forward and start at once. A
 * win poses the players for 0.5 s before opening winReward. Every loss path goes through
 * OnPreBattleLose with the lose window. The per-frame update is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 battleUI_Raid
 */
public sealed class BattleStage_Raid : BattleStage
{
    public BattleStage_Raid()
    {
    }

    public override void Init()
    {
        InitBattleStage();
    }

    public override void Release()
    {
        ReleaseBattleStage();
    }

    public override void TryBattle_Win()
    {
        StopBattle();
        handle.TryFinishBattle( BattleFinishType.Win );
    }

    protected override string GetSceneName_BattleUI()
    {
        return "battleUI_Raid";
    }

    public override int GetFieldBattleTime()
    {
        // If the raid limit is fractional, the cast drops the fraction, so 120.9 becomes 120
        // seconds.
        return ( int )GameDB.BattleLimitTimeRaid;
    }

    /// <summary>
    /// Nothing runs per frame here, so unlike the other stages this override does not update the
    /// center camera.
    /// </summary>
    protected override void UpdateBattleStage()
    {
    }

    protected override IEnumerator OnProcess_Win()
    {
        ApplyVictoryPose( ActorType.Player );
        yield return new WaitForSeconds( 0.5f ); // 캐릭터 승리포즈 대기

        UIMgr.OpenWindow(WindowType.winReward);
    }

    public override void TryBattle_Lose()
    {
        StopBattle();
        // Finishing is delegated, with OnPreBattleLose receiving the finish type and the lose
        // window.
        OnPreBattleLose( BattleFinishType.Lose, WindowType.lose );
    }

    public override void TryBattle_EventLose()
    {
        StopBattle();
        OnPreBattleLose( BattleFinishType.Lose, WindowType.lose );
    }

    protected override IEnumerator OnProcess_Lose()
    {
        yield return new WaitForSeconds( 0.5f ); // 캐릭터 대기 포즈 시간
    }

    public override void TryBattle_TimeOver()
    {
        StopBattle();
        // Time over is passed on as its own finish type while sharing the lose window.
        OnPreBattleLose( BattleFinishType.TimeOver, WindowType.lose );
    }

    protected override IEnumerator OnProcess_TimeOver()
    {
        yield return new WaitForSeconds( 0.5f );
    }

    protected override IEnumerator OnProcess_Continue()
    {
        yield return new WaitForSeconds( 0.5f );

        // The team respawns in the enter-battle spawn state, and play resumes only after that
        // finishes.
        yield return StartCoroutine( GenerateBattleTeamMember( 0, false, ActorFSM_Spawn_EnterBattle.Instance ) );
        StartBattle();
    }

    //------------------------------------------------------------------

    protected override IEnumerator OnCache()
    {
        yield return StartCoroutine( LoadBattleUI<BattleUI_Raid>() );
    }

    protected override IEnumerator OnProcess_FirstBattleStart()
    {
        yield return new WaitForSeconds( 0.1f );

        // The short wait comes first, and the current field's actors are fully generated before
        // the battle starts.
        yield return StartCoroutine( OnProcess_GenerateCurFieldActor() );
        StartBattle();
    }

    protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
    {
        StartBattle();
        yield return null;
    }

    protected override IEnumerator OnProcess_FieldClear()
    {
        yield return null; // 화면 정리 시간
    }

    //------------------------------------------------------------------

    protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
    {
        // The opening field comes from GetStartFieldIndex rather than a fixed 0.
        SetCurBattleField( GetStartFieldIndex() );
        yield return StartCoroutine( GenerateBattleTeamMember( 0, false, ActorFSM_Spawn_EnterBattle.Instance ) );
    }

    protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
    {
        yield return StartCoroutine( OnProcess_MovePlayerNextField() );
    }

    protected override IEnumerator OnProcess_GenerateCurFieldActor()
    {
        yield return StartCoroutine( GenerateCurFieldActor() );
    }
}
