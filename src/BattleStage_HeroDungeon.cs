using UnityEngine;
using System.Collections;

public sealed class BattleStage_HeroDungeon : BattleStage
{
	public BattleStage_HeroDungeon()
	{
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
		if( IsPlaying )
			UpdateBattleCenterCamera();
	}


	protected override IEnumerator OnProcess_Win()
	{
        // Shake is set twice: once for the victory pose, then again after the 1.2 second wait, so
        // the loop below waits for the second shake to reach zero.
        SetShakeTimeScale(0.7f, 0.3f);
        DimBattleActors(0.3f);
        yield return new WaitForSeconds(1.2f); // 캐릭터 승리포즈 대기

        SetShakeTimeScale(0.7f, 0.3f);

        // Checks every 0.5 seconds, so the flow can run up to half a second past the moment the
        // shake ends.
        while( _shakeTimeScale > 0f )
        {
            yield return new WaitForSeconds(0.5f); // 흔들기 종료 대기
        }

        // The center camera closes only after the shake has finished.
        CloseBattleCenterCamera();

        yield return new WaitForSeconds(0.5f); // 흔들기 종료 대기
	}

	/// <summary>
	/// Normal lose, event lose and time-over all stop the battle first, then open the same lose
	/// window; only time-over passes a different finish type.
	/// </summary>
	public override void TryBattle_Lose()
	{
		StopBattle();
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
		OnPreBattleLose(BattleFinishType.TimeOver, WindowType.lose);

	}

	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return new WaitForSeconds(0.5f);
	}

	protected override IEnumerator OnProcess_Continue()
	{
        yield return new WaitForSeconds(0.5f);

        // Continue waits until any running shake has ended, so the next step never starts
        // mid-shake.
        while (_shakeTimeScale > 0f)
        {
            yield return new WaitForSeconds(0.5f); // 흔들기 종료 대기
        }

	}

	//------------------------------------------------------------------

	protected override IEnumerator OnCache()
	{
		DungeonStageOptionInfo info = StaticData.HeroDungeonStageOption;
		// With no dungeon option the background is never loaded, and _background keeps its earlier
		// value.
		if( info != null )
        {
			yield return StartCoroutine(ModelManager.instance.RequestLoadModelAsync(info.BackgroundUnitID, 0, (controller) => { _background = controller.transform; }));
		}

        yield return null;
	}

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		yield return new WaitForSeconds(0.1f);
	}

	protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null; // 화면 정리 시간
	}

	//------------------------------------------------------------------

	protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
	{
		BattleActorDataGroup player;
		// Only the first player slot is added here; if _dicProcessData has no such entry, no
		// player joins the wave.
		if( _dicProcessData.TryGetValue( TargetPos.First_Player, out player ) )
		{
			_waveManager.AddActor( TargetPos.First_Player, player );
		}
        yield return null;
	}

	protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
	{
		yield return null; // 처리할 데이터 없음.
	}

	protected override IEnumerator OnProcess_GenerateCurFieldActor()
	{
        yield return StartCoroutine( GenerateCurFieldActor() );
	}
}
