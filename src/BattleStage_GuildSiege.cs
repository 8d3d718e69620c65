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
    /// <summary>
    /// Fixed 300 seconds, five minutes, unlike the other stages, which read their limit from
    /// GameDB.
    /// </summary>
    public override int GetFieldBattleTime()
    {
        return 300; // 5분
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

    public override void TryBattle_Lose()
    {
        StopBattle();
        handle.TryFinishBattle(BattleFinishType.Lose);
    }

    public override void TryBattle_EventLose()
    {
        TryBattle_Lose();
    }

    public override void TryBattle_TimeOver()
    {
        StopBattle();
        handle.TryFinishBattle(BattleFinishType.TimeOver);
    }

    protected override void UpdateBattleStage()
	{
        // The center camera only follows the fight while the battle is playing; after it stops the
        // camera stays where it was.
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
