/*
 * Runs a single-field siege battle with a fixed time limit. Init hooks OnDieTeamActor onto
 * eventDieActor and Release unhooks it, so each death marks the matching entry in the handle's
 * per-side actor data as down. Every finish path stops the battle and passes its finish type to
 * handle.TryFinishBattle. The win and lose coroutines pose the winning side, wait, and then open
 * the guildSiegeResult window; time over replays the lose sequence. Only field 0 is used, so the
 * next-field and field-clear steps just yield once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Siege stage: one field, the player team against the defending team, with a fixed time limit.
/// </summary>
public sealed class BattleStage_GuildSiege : BattleStage
{
    public Camera eventCamera;
    public EventCameraSequenceInfo sequenceInfo;

	protected override string GetSceneName_BattleUI()
	{
		return "battleUI_GuildSiege";
	}
    public override int GetFieldBattleTime()
    {
        return 300; // 5분
    }

    public override void Init()
    {
        InitBattleStage();
        eventDieActor += OnDieTeamActor;
    }

    public override void Release()
    {
        // Unhooked before the base release, mirroring the order in Init, so the handler does not
        // stay attached to a released stage.
        eventDieActor -= OnDieTeamActor;
        ReleaseBattleStage();
    }

    /// <summary>
    /// 쓰러진 영웅은 그 팀 정보에서도 쓰러진다 (결과 창의 처치 수와 쓰러진 표시).
    /// </summary>
    void OnDieTeamActor(Actor _actor)
    {
        // The cast requires handle to be a BattleHandle_GuildSiege, or it throws
        // InvalidCastException. The list is picked by the dying actor's type, so each side is
        // searched separately.
        System.Collections.Generic.List<BattleActorData> list = ((BattleHandle_GuildSiege)handle).GetBattleActorDataList(_actor.actorType);
        // Serial and ID must both match, and only entries still reported alive count, so the first
        // live match is taken. With no match FindIndex returns -1 and the death is ignored.
        int index = list.FindIndex(data => data.IsAliveActor() && data.actorSerial == _actor.actorServerSerial && data.actorID == _actor.actorID);
        if (0 <= index)
        {
            BattleActorData data = list[index];
            data.defaultHealth = 0;
            list[index] = data;
        }
    }

    public override void TryBattle_Win()
    {
        // The battle is stopped before the result is requested, and the same order is kept in
        // every finish path.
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
        // An event loss ends with BattleFinishType.Lose, exactly like a normal loss.
        TryBattle_Lose();
    }

    public override void TryBattle_TimeOver()
    {
        StopBattle();
        handle.TryFinishBattle(BattleFinishType.TimeOver);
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
		ApplyVictoryPose(ActorType.Player);
		yield return new WaitForSeconds(BATTLE_FINISH_POSE_DELAY_TIME);

		UIMgr.OpenWindow(WindowType.guildSiegeResult);
	}

	protected override IEnumerator OnProcess_Lose()
	{
		ApplyVictoryPose(ActorType.Enemy);
		yield return new WaitForSeconds(BATTLE_FINISH_POSE_DELAY_TIME);

		UIMgr.OpenWindow(WindowType.guildSiegeResult);
	}

	protected override IEnumerator OnProcess_TimeOver()
	{
		// Time over shows the same enemy pose and result window as a loss and waits for that
		// sequence to end.
		yield return StartCoroutine(OnProcess_Lose());
	}

	protected override IEnumerator OnProcess_Continue()
	{
		yield return null;  
	}

	//------------------------------------------------------------------

	protected override IEnumerator OnCache()
	{
        yield return StartCoroutine(LoadBattleUI<BattleUI_GuildSiege>());
	}

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
        // Actors are generated first so that the battle starts on a populated field.
        yield return StartCoroutine(OnProcess_GenerateCurFieldActor());
        StartBattle();
	}

	protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
	{
        yield return null;
	}

	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null; 
	}

	//------------------------------------------------------------------

    protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
	{
        // The field is fixed, with both arguments 0, instead of coming from a start-index lookup.
        SetCurBattleField(0, 0);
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
