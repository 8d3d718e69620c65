/*
 * Runs a team arena battle as a series of rounds, where each win, loss or time-over ends only the
 * current round and the handle decides what comes next. Init subscribes to the handle's round
 * start and finish events, and Release removes them, so the two calls must come in pairs. When a
 * round starts, the battle time is reset, the previous round's actors are cleared, and that
 * round's team and field actors are spawned before the fight resumes. When a round finishes, the
 * stage either asks the handle for the arena's final result or for the next round.
 */
using UnityEngine;
using System.Collections;


public partial class BattleStage_TeamArena : BattleStage
{
	public Camera			eventCamera		= null;
	public EventCameraSequenceInfo	sequenceInfo;

	protected override string GetSceneName_BattleUI()
	{
		return "battleUI_TeamArena";
	}
	public override int GetFieldBattleTime()
	{
		return (int)GameDB.BattleLimitTimeArena;
	}
	protected override void UpdateBattleStage()
	{
		// The camera follows the fight only while the battle is playing, so it holds still between
		// rounds.
		if (IsPlaying)
		{
			UpdateBattleCenterCamera();
		}
	}

	public override void Init()
	{
		// These are static events reached through the type, so they outlive this stage; without
		// the matching removal in Release, a released stage would still receive round callbacks.
		BattleHandle_TeamArena.eventStartBattleRound += OnStartBattleRound;
		BattleHandle_TeamArena.eventFinishBattleRound += OnFinishBattleRound;

		InitBattleStage();
	}

	public override void Release()
	{
		BattleHandle_TeamArena.eventStartBattleRound -= OnStartBattleRound;
		BattleHandle_TeamArena.eventFinishBattleRound -= OnFinishBattleRound;

		ReleaseBattleStage();
	}

	/// <summary>
	/// 라운드 승패는 handle에 기록하고, 전체 결과는 라운드가 끝난 뒤 정한다
	/// </summary>
	public override void TryBattle_Win()
	{
		// Stopping first halts the fight before the handle records the round. The handle must be a
		// BattleHandle_TeamArena, because the as-cast yields null for any other type.
		StopBattle();
		(handle as BattleHandle_TeamArena).TryFinishBattleRound(BattleFinishType.Win);
	}

	public override void TryBattle_Lose()
	{
		StopBattle();
		(handle as BattleHandle_TeamArena).TryFinishBattleRound(BattleFinishType.Lose);
	}

	/// <summary>
	/// An event loss counts exactly as an ordinary round loss.
	/// </summary>
	public override void TryBattle_EventLose()
	{
		TryBattle_Lose();
	}

	/// <summary>
	/// Time-over is passed on as its own finish type, not as a loss.
	/// </summary>
	public override void TryBattle_TimeOver()
	{
		StopBattle();
		(handle as BattleHandle_TeamArena).TryFinishBattleRound(BattleFinishType.TimeOver);
	}

	/// <summary>
	/// The winners pose after 1 second, and the result window opens 3 seconds later, about 4
	/// seconds after the outcome.
	/// </summary>
	protected override IEnumerator OnProcess_Win()
	{
		yield return new WaitForSeconds(1f);
		ApplyVictoryPose(ActorType.Player);
		yield return new WaitForSeconds(3f);
		
		UIMgr.OpenWindow(WindowType.teamArenaResult);
	}
	protected override IEnumerator OnProcess_Lose()
	{
		yield return new WaitForSeconds(1f);
		// Both a loss and a time-over pose the enemy side as the winner.
		ApplyVictoryPose(ActorType.Enemy);
		yield return new WaitForSeconds(3f);
		
		UIMgr.OpenWindow(WindowType.teamArenaResult);
	}
	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return new WaitForSeconds(1f);
		ApplyVictoryPose(ActorType.Enemy);
		yield return new WaitForSeconds(3f);
		
		UIMgr.OpenWindow(WindowType.teamArenaResult);
	}
	protected override IEnumerator OnProcess_Continue()
	{
		yield return null;
	}		
	
	protected override IEnumerator OnCache()
	{
		yield return StartCoroutine(LoadBattleUI<BattleUI_TeamArena>());
	}
		
	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		yield return new WaitForSeconds(0.5f);

		// The player team is placed by OnProcess_GenerateFirstFieldPlayer; this step adds the
		// current field's actors before the fight begins.
		yield return StartCoroutine(OnProcess_GenerateCurFieldActor());
		StartBattle();
	}
	protected override IEnumerator OnProcess_NextBattleStart(int _field_index)
	{
		yield return null;
	}
	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null;
	}

	/// <summary>
	/// 1라운드 팀을 전장에 세운다
	/// </summary>
	protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
	{
		// Field 0 with team index 0 is round 1.
		SetCurBattleField(0, 0);
		yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
	}
	/// <summary>
	/// 라운드의 아군은 팀 대전 팀의 다섯 칸씩이다 (1라운드 0~4, 2라운드 5~9, 3라운드 10~14)
	/// </summary>
	protected override IEnumerator GenerateBattleTeamMember(int _team_index, bool _isContinue, FSMState<Actor> _default_state)
	{
		BattleActorDataGroup actorGroup = new BattleActorDataGroup();
		// The same team index selects both the actor group and the slice of team data it is filled
		// from.
		actorGroup.InitActorList(_team_index, BattleTeamMgr.GetCurrentBattleTeam().GetTeamActorData(_team_index));
		yield return StartCoroutine(GenerateBattleActor(ActorType.Player, actorGroup, _default_state));
	}
	protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
	{
		yield return null;
	}
	protected override IEnumerator OnProcess_GenerateCurFieldActor()
	{
		yield return StartCoroutine(GenerateCurFieldActor());
	}
	

	private void OnStartBattleRound(int _round)
	{
		// The time is reset right away, before the coroutine's one-frame wait.
		InitBattleTime();

		StartCoroutine(OnProcess_StartBattleRound(_round));
	}
	
	/// <summary>
	/// 라운드(1부터)의 아군, 적군 팀으로 전장을 다시 채우고 전투를 시작한다
	/// </summary>
	private IEnumerator OnProcess_StartBattleRound(int _round)
	{
		// Rounds count from 1 and team indices from 0, so round 3 uses team index 2.
		int teamIndex = _round - 1;

		// 라운드는 마지막 적을 쓰러뜨린 공격 안에서 끝난다: 그 공격이 끝난 다음 프레임에 지난 라운드의 배우를 지운다
		yield return null;
		ClearActorList();
		SetCurBattleField(0, teamIndex);

		yield return StartCoroutine(GenerateBattleTeamMember(teamIndex, false, ActorFSM_Spawn_EnterBattle.Instance));
		yield return StartCoroutine(OnProcess_GenerateCurFieldActor());

		// This pause gives the spawned actors half a second before the fight starts.
		yield return new WaitForSeconds(0.5f);
		StartBattle();
	}

	/// <summary>
	/// 라운드가 끝나면 과반 승패가 정해졌을 때 전투 종료를 요청하고, 아니면 다음 라운드를 시작한다
	/// </summary>
	private void OnFinishBattleRound(int _round, BattleFinishType _finish_type, bool _is_arena_finish)
	{
		// Only _is_arena_finish picks the branch, and the final result comes from the handle, not
		// from this round's finish type.
		BattleHandle_TeamArena arenaHandle = handle as BattleHandle_TeamArena;
		if (_is_arena_finish)
			arenaHandle.TryFinishBattle(arenaHandle.GetArenaBattleResult());
		else
			arenaHandle.TryStartNextBattleRound();
	}
}
