/*
 * Runs the single-field arena battle, reporting every result through the handle and then opening
 * the arena result window that matches the handle type. Win, lose and time-over each stop the
 * battle and call TryFinishBattle directly, with no OnPreBattleLose step. The matching OnProcess
 * coroutine waits one second, poses the winning side, waits three more seconds and opens the
 * window. Only one field is used, so the field-clear, next-field and continue steps do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDS_ClientDefine;

public sealed class BattleStage_Arena : BattleStage {

	public Camera eventCamera;

	public EventCameraSequenceInfo sequenceInfo;

	protected override string GetSceneName_BattleUI()
	{
		return "battleUI_Arena";
	}

	public override int GetFieldBattleTime()
	{
		return (int)GameDB.BattleLimitTimeArena;
	}

	protected override void UpdateBattleStage()
	{
		if (IsPlaying)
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

	/// <summary>
	/// Every result is sent as it is; the arena opens its result window itself once the server
	/// answers.
	/// </summary>
	public override void TryBattle_Win()
	{
		StopBattle();
		handle.TryFinishBattle(BattleFinishType.Win);
	}

	public override void TryBattle_Lose()
	{
		StopBattle();
		handle.TryFinishBattle(BattleFinishType.Lose);
	}

	public override void TryBattle_EventLose()
	{
		// An event loss is reported exactly like an ordinary loss.
		TryBattle_Lose();
	}

	public override void TryBattle_TimeOver()
	{
		StopBattle();
		handle.TryFinishBattle(BattleFinishType.TimeOver);
	}

	/// <summary>
	/// The minor arena shares this stage but has its own result window.
	/// </summary>
	private void OpenArenaResultWindow()
	{
		// The window is chosen by the handle's runtime type; any other handle gets the regular
		// arena result window.
		if (handle is BattleHandle_ArenaMinor)
			UIMgr.OpenWindow(WindowType.singleArenaMinorResult);
		else
			UIMgr.OpenWindow(WindowType.singleArenaResult);
	}

	protected override IEnumerator OnProcess_Win()
	{
		yield return new WaitForSeconds(1.0f);

		ApplyVictoryPose(ActorType.Player);

		yield return new WaitForSeconds(3.0f);

		OpenArenaResultWindow();
	}

	protected override IEnumerator OnProcess_Lose()
	{
		yield return new WaitForSeconds(1.0f);

		// On a loss, as on a time-over, the enemy side takes the victory pose before the result
		// window opens.
		ApplyVictoryPose(ActorType.Enemy);

		yield return new WaitForSeconds(3.0f);

		OpenArenaResultWindow();
	}

	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return new WaitForSeconds(1.0f);

		ApplyVictoryPose(ActorType.Enemy);

		yield return new WaitForSeconds(3.0f);

		OpenArenaResultWindow();
	}

	protected override IEnumerator OnProcess_Continue()
	{
		yield return null;
	}

	protected override IEnumerator OnCache()
	{
		yield return StartCoroutine(LoadBattleUI<BattleUI_Arena>());
	}

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		// The battle UI is hidden for one frame and shown again before the actors are generated.
		SetActiveBattleUI(false);
		
		yield return new WaitForEndOfFrame();
		
		SetActiveBattleUI(true);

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
	/// Places the player team on the single arena field; the arena makes no further fields.
	/// </summary>
	protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
	{
		// 첫 번재 필드 플레이어 생성 와 이동
		SetCurBattleField(0, 0);
		// The field is fixed at 0, 0 here rather than taken from GetStartFieldIndex as in the
		// other stages.
		yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
	}

	protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_GenerateCurFieldActor()
	{
		yield return StartCoroutine(GenerateCurFieldActor());
	}
}
