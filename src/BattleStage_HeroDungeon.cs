/*
 * Runs a dungeon stage whose fields are played in turn under a GameDB time limit. The first battle
 * waits 0.1 s, spawns the current field's actors and starts; later fields move the players forward
 * and start at once. A win asks handle.TryFinishBattle for Win and opens winReward after the pose
 * wait. Loss, event loss and time over go through OnPreBattleLose with the lose window, and their
 * coroutines only wait. Continue respawns the team and restarts the battle.
 */
using UnityEngine;
using System.Collections;

public sealed class BattleStage_HeroDungeon : BattleStage
{
	public BattleStage_HeroDungeon()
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
		handle.TryFinishBattle(BattleFinishType.Win);
	}

    protected override string GetSceneName_BattleUI()
    {
        return "battleUI_Default";
    }

    public override int GetFieldBattleTime()
    {
        // If the GameDB value is fractional, the cast drops the fraction, so 90.7 becomes 90
        // seconds.
        return (int)GameDB.BattleLimitTime;
    }

    protected override void UpdateBattleStage()
	{
		if( IsPlaying )
			UpdateBattleCenterCamera();
	}


	protected override IEnumerator OnProcess_Win()
	{
        ApplyVictoryPose(ActorType.Player);
        yield return new WaitForSeconds(1.2f); // 캐릭터 승리포즈 대기

        // Added to the 1.2 s pose wait, this opens the window 1.7 s after the pose starts.
        yield return new WaitForSeconds(0.5f);

        UIMgr.OpenWindow(WindowType.winReward);
	}

	public override void TryBattle_Lose()
	{
		StopBattle();
		// The finish type and the lose window go to OnPreBattleLose instead of a direct
		// handle.TryFinishBattle call.
		OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
	}

	public override void TryBattle_EventLose()
	{
		StopBattle();
		OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
	}

	protected override IEnumerator OnProcess_Lose()
	{
		yield return new WaitForSeconds(0.8f); // 캐릭터 대기 포즈 시간
	}

	public override void TryBattle_TimeOver()
	{
		StopBattle();
		// Time over keeps its own finish type but shows the same lose window.
		OnPreBattleLose(BattleFinishType.TimeOver, WindowType.lose);

	}

	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return new WaitForSeconds(0.5f);
	}

	protected override IEnumerator OnProcess_Continue()
	{
        yield return new WaitForSeconds(0.5f);

        yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
        // The battle starts only after the respawn coroutine has finished.
        StartBattle();
	}

	//------------------------------------------------------------------

	protected override IEnumerator OnCache()
	{
        yield return StartCoroutine(LoadBattleUI<BattleUI_PVE>());
	}

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		yield return new WaitForSeconds(0.1f);

		yield return StartCoroutine(OnProcess_GenerateCurFieldActor());
		StartBattle();
	}

	protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
	{
		// Unlike the first start there is no spawn here, and the battle starts before the
		// one-frame yield.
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
		SetCurBattleField(GetStartFieldIndex());
		yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
	}

	protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
	{
		// Players are moved on to the next field rather than generated again.
		yield return StartCoroutine(OnProcess_MovePlayerNextField());
	}

	protected override IEnumerator OnProcess_GenerateCurFieldActor()
	{
        yield return StartCoroutine( GenerateCurFieldActor() );
	}
}
