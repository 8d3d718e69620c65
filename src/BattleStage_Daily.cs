using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDS_ClientDefine;

public sealed class BattleStage_Daily : BattleStage {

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

		// The win sequence lasts 3.5 seconds here, shorter than the other stages, and opens no
		// result window.
		yield return new WaitForSeconds(2.5f);

		// analytics
		AnalyticsMgr.LogArenaComplete(new ForAnalyticsClear()
		{
			RESULT = true,
			TIME = ((float)totalPlayTime)
		});
	}

	/// <summary>
	/// 전투 이벤트 - 메인 테스트를 위한 패배용 함수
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

	/// <summary>
	/// Lose and timeout only wait; the lose window is chosen earlier in OnPreBattleLose.
	/// </summary>
	protected override IEnumerator OnProcess_Lose()
	{
		yield return new WaitForSeconds(1.0f);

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
		// 남은 액터 삭제
		_fieldEnmData.RemoveActor();
		// 현재 필드 가져가기
		int cur_field_index = _fieldEnmData.fieldIndex;
		// 필드 밝히기
		_battleField.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		// 적 생성 코스트 리셋
		_fieldEnmData.MaxCostFromField(cur_field_index);
		// 적 생성 및 진행 몬스터 위치로 이동
		yield return StartCoroutine(GenerateEnemiesByTime(totalPlayTime));
		
		
		ApplyVictoryPose(ActorType.Player);

		StartCoroutine(_CallActorFieldSequence_Start());
	}

	protected override IEnumerator OnCache()
	{
		AssetManager.LoadAssetByScene(GetSceneName_BattleUI(), AssetBundleType.AssetBundle_SceneUI);

		yield return null;
	}

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
        // Ends at once: no UI toggle and no actor start sequence are run here.
        yield break;
    }

	protected override IEnumerator OnProcess_NextBattleStart(int _field_index)
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
	{
		// 첫 번재 필드 플레이어 생성 와 이동
		_fieldPlayers.Add(new BattleActorDataGroup());

		yield return null;
	}

	protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_GenerateCurFieldActor()
	{
		// Only this stage builds the current field's actors; the other stages leave this step
		// empty.
		yield return StartCoroutine(GenerateCurFieldActor());
	}
}
