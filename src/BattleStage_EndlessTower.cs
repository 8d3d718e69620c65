/*
 * Runs the endless-tower battle stage by filling in the base stage's hooks for the battle UI, win,
 * lose, time-over, continue and field sequencing. Init subscribes to the tower handle's
 * condition-end event and Release removes it. An event lose stops the battle, raises a wait flag
 * and starts a coroutine. That coroutine polls until a fail condition end clears the flag, pauses
 * three seconds, then runs the normal lose path. The first field start raises static begin and end
 * events around spawning the current field's actors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleStage_EndlessTower : BattleStage
{
	public static event System.Action eventBeginFirstFieldSequence = null;
	public static event System.Action eventEndFirstFieldSequence = null;

	// 배틀 컨디션 결과를 기다리는 중
	private bool BattleContidionWait = false;
	//////////////////////////////////////////////////////////////////////////

	public override int maxBattleFieldCount
	{
		get
		{
			// One less than the list size, so a list of 5 fields reports 4; IsBossField compares
			// against this value minus one.
			if( battleFieldList != null ) return (battleFieldList.Count - 1);
			return 0;
		}
	}

	

	protected override string GetSceneName_BattleUI() 
	{
		return "battleUI_EndlessTower";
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

		BattleHandle_EndlessTower towerHandle = handle as BattleHandle_EndlessTower;
		// Only a tower handle raises the condition-end event, so other handle types get no
		// subscription.
		if (null != towerHandle)
			towerHandle.eventBattleConditionEnd += OnBattleConditionEnd;
	}

	public override void Release()
	{
		BattleHandle_EndlessTower towerHandle = handle as BattleHandle_EndlessTower;
		// Removal mirrors the subscription in Init, so the stage stops receiving condition results
		// after release.
		if (null != towerHandle)
			towerHandle.eventBattleConditionEnd -= OnBattleConditionEnd;

		ReleaseBattleStage();
	}

	public override void TryBattle_Win()
	{
		StopBattle();
		// The handle finishes the battle; OnProcess_Win later plays the victory pose and opens the
		// reward window.
		handle.TryFinishBattle(BattleFinishType.Win);
	}

	public override void TryBattle_Lose()
	{
		StopBattle();
		OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
	}

	public override void TryBattle_TimeOver()
	{
		StopBattle();
		OnPreBattleLose(BattleFinishType.TimeOver, WindowType.lose);
	}

	protected override IEnumerator OnProcess_Win()
	{
		ApplyVictoryPose(ActorType.Player);
		// Holds the victory pose for the shared delay before the reward window opens.
		yield return new WaitForSeconds(BATTLE_FINISH_POSE_DELAY_TIME);

		// 최종 승리 UI.
		UIMgr.OpenWindow(WindowType.winReward);
	}

    public override void TryBattle_EventLose()
    {
        StopBattle();
        // The flag is set before the coroutine starts, so its wait loop blocks on the first frame
        // until a fail result arrives.
        BattleContidionWait = true;

        StartCoroutine(TryBattle_EventLoseProgress());
    }

    IEnumerator TryBattle_EventLoseProgress()
    {
        // 무한의 탑(임시) 전용
        yield return StartCoroutine(BattleCondition_Fail_WaitingEnd());
        // A fixed three-second pause after the fail condition ends, before the lose window flow.
        yield return new WaitForSeconds(3f);
        TryBattle_Lose();
    }

	protected override IEnumerator OnProcess_Lose()
	{
		yield return null;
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
		yield return StartCoroutine(LoadBattleUI<BattleUI_EndlessTower>());
	}

	// -------------------------------------------------------------------------------------------

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
        // Static events, checked for null because they may have no subscribers; they bracket the
        // first field's actor spawning.
        if (eventBeginFirstFieldSequence != null) {
            eventBeginFirstFieldSequence();
        }

		yield return StartCoroutine(OnProcess_GenerateCurFieldActor());

        if (eventEndFirstFieldSequence != null) {
            eventEndFirstFieldSequence();
        }

		StartBattle();
	}

	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
	{
		StartBattle();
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
		yield return StartCoroutine(GenerateCurFieldActor());
	}
	// -------------------------------------------------------------------------------------------

	public bool IsBossField()
	{
		int bossActorID = handle.GetBossActorID();
		// The boss field is the second-highest index: with 5 fields, maxBattleFieldCount is 4 and
		// the boss field index is 3. It also needs a positive boss ID and that enemy present.
		if( 0 < bossActorID && curBattleFieldIndex == (maxBattleFieldCount - 1) )
		{
			return ( GetActorFromActorID( ActorType.Enemy, bossActorID ) != null ) ? true : false;
		}
		return false;
	}

	// -----------------------------------------------------------------------------------
    void OnBattleConditionEnd(ConditionType eType) {
        // Results other than fail leave the flag set.
        if (eType == ConditionType.fail) {
            BattleContidionWait = false;
        }
    }

    IEnumerator BattleCondition_Fail_WaitingEnd()
    {
        // Checks once per frame until the flag is cleared.
        while(BattleContidionWait) {
            yield return null;
        }
    }
    // -----------------------------------------------------------------------------------

}
