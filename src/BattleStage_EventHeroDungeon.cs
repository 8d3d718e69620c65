/*
 * Runs the event hero dungeon battle stage through the base stage's hooks for the battle UI, win,
 * lose, time-over, continue and field sequencing. A win is passed to the handle, then the victory
 * pose is held before the reward window opens. Both normal and event losses stop the battle and
 * open the lose window at once, with no wait for a condition result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleStage_EventHeroDungeon : BattleStage 
{
	protected override string GetSceneName_BattleUI() 
	{
		return "battleUI_Default";
	}

	public override int GetFieldBattleTime()
	{
		// The limit from GameDB is cast to int, dropping any fraction.
		return (int)GameDB.BattleLimitTime;
	}

	protected override void UpdateBattleStage()
	{
		if( IsPlaying == true )
		{
			UpdateBattleCenterCamera();
		}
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
		// The handle finishes the battle; OnProcess_Win then plays the pose and opens the reward
		// window.
		handle.TryFinishBattle(BattleFinishType.Win);
	}

	protected override IEnumerator OnProcess_Win()
	{
		ApplyVictoryPose(ActorType.Player);
		// Keeps the pose on screen for the shared delay before the reward window.
		yield return new WaitForSeconds(BATTLE_FINISH_POSE_DELAY_TIME);

		UIMgr.OpenWindow(WindowType.winReward);
	}

	public override void TryBattle_Lose()
	{
		StopBattle();
        OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
	}
	public override void TryBattle_EventLose()
	{
		StopBattle();
		// Unlike an ordinary lose trigger elsewhere, the event lose is handled exactly like a
		// normal lose.
		OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
	}

	protected override IEnumerator OnProcess_Lose()
	{
		yield return null;
	}

	public override void TryBattle_TimeOver()
	{
		StopBattle();
		OnPreBattleLose(BattleFinishType.TimeOver, WindowType.lose);
	}

	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_Continue()
	{
		// Continuing respawns the team at index 0 with the enter-battle spawn state, then resumes
		// play.
		yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
		StartBattle();
	}
	
	protected override IEnumerator OnCache()
	{
		yield return StartCoroutine(LoadBattleUI<BattleUI_PVE>());
	}

	// -------------------------------------------------------------------------------------------

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		// The current field's actors spawn before the battle starts.
		yield return StartCoroutine(OnProcess_GenerateCurFieldActor());
		StartBattle();
	}

	protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
	{
		StartBattle();
		yield return null;
	}

	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
	{
		// The start field is selected before the team spawns, so the players appear in that field.
		SetCurBattleField(GetStartFieldIndex());
		yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
	}

	protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
	{
		yield return StartCoroutine(OnProcess_MovePlayerNextField());
	}

	protected override IEnumerator OnProcess_GenerateCurFieldActor()
	{
		yield return base.StartCoroutine(GenerateCurFieldActor());
	}
}
