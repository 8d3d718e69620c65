/*
 * Runs a daily battle that can span several fields: OnProcess_GenerateNextFieldPlayer moves the
 * team onward, and OnProcess_NextBattleStart restarts play for each new field. A win logs clear
 * analytics with the play time before opening the reward window. Losses and time-overs go through
 * OnPreBattleLose with the lose window, and their coroutines only wait. Continuing respawns the
 * team on the current field and restarts the battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDS_ClientDefine;

public sealed class BattleStage_Daily : BattleStage {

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
		return (int)GameDB.BattleLimitTime;
	}

	protected override void UpdateBattleStage()
	{
		if (IsPlaying)
		{
			UpdateBattleCenterCamera();
		}
	}

	protected override IEnumerator OnProcess_Win()
	{
		yield return new WaitForSeconds(1.0f);
		
		ApplyVictoryPose(ActorType.Player);

		// The win sequence lasts 3.5 seconds here, shorter than the other stages.
		yield return new WaitForSeconds(2.5f);

		// analytics
		AnalyticsMgr.LogArenaComplete(new ForAnalyticsClear()
		{
			RESULT = true,
			TIME = ((float)totalPlayTime)
		});

		// The reward window opens only after the analytics record, with RESULT true and the play
		// time as a float, has been logged.
		UIMgr.OpenWindow(WindowType.winReward);
	}

	/// <summary>
	/// 전투 이벤트 - 메인 테스트를 위한 패배용 함수
	/// </summary>
	public override void TryBattle_Lose()
	{
		StopBattle();
		
		// The lose window is handed to OnPreBattleLose here; OnProcess_Lose itself opens nothing.
		OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
	}

	public override void TryBattle_EventLose()
	{
		StopBattle();

		OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
	}

	protected override IEnumerator OnProcess_Lose()
	{
		yield return new WaitForSeconds(1.0f);

		// The lose and time-over waits total 3.5 seconds, the same length as the win sequence.
		yield return new WaitForSeconds(2.5f);
	}

	/// <summary>
	/// 전투 이벤트 - 시간 초과
	/// </summary>
	public override void TryBattle_TimeOver()
	{
		StopBattle();
		
		OnPreBattleLose(BattleFinishType.TimeOver, WindowType.lose);
	}

	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return new WaitForSeconds(1.0f);

		yield return new WaitForSeconds(2.5f);
	}

	/// <summary>
	/// 스테이지 이벤트 - 이어하기
	/// </summary>
	protected override IEnumerator OnProcess_Continue()
	{
		// 현재 필드의 적은 그대로 두고, 팀을 다시 세운다
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));

		StartBattle();
	}

	protected override IEnumerator OnCache()
	{
		yield return StartCoroutine(LoadBattleUI<BattleUI_PVE>());
	}

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		// Unlike the arena and dungeon stages, no one-frame UI hide-and-show comes before actor
		// generation.
		yield return StartCoroutine(OnProcess_GenerateCurFieldActor());

		StartBattle();
	}

	protected override IEnumerator OnProcess_NextBattleStart(int _field_index)
	{
		// Play restarts at once for the new field; the field index argument is not used.
		StartBattle();
		yield return null;
	}

	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
	{
		// 첫 번재 필드 플레이어 생성 와 이동
		SetCurBattleField(GetStartFieldIndex());
		yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
	}

	protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
	{
		// The team is moved on to the next field instead of being spawned again.
		yield return StartCoroutine(OnProcess_MovePlayerNextField());
	}

	protected override IEnumerator OnProcess_GenerateCurFieldActor()
	{
		yield return StartCoroutine(GenerateCurFieldActor());
	}
}
