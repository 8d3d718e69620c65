using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDS_ClientDefine;

public sealed class BattleStage_Arena : BattleStage {

	public Camera eventCamera;

	public EventCameraSequenceInfo sequenceInfo;

	/// <summary>
	/// Name of the UI scene that OnCache loads for this stage.
	/// </summary>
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

	protected override IEnumerator OnProcess_Win()
	{
		yield return new WaitForSeconds(1.0f);

		ApplyVictoryPose(ActorType.Player);

		yield return new WaitForSeconds(3.0f);

		OpenArenaResultWindow();
	}

	/// <summary>
	/// Lose and timeout both give the enemy the victory pose and open the same result window as a
	/// win.
	/// </summary>
	protected override IEnumerator OnProcess_Lose()
	{
		yield return new WaitForSeconds(1.0f);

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
		AssetManager.LoadAssetByScene(GetSceneName_BattleUI(), AssetBundleType.AssetBundle_SceneUI);

		yield return null;
	}

	/// <summary>
	/// The UI is turned off for one frame, then on again before the actor start sequence begins.
	/// </summary>
	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		SetActiveBattleUI(false);
		
		yield return new WaitForEndOfFrame();
		
		// There is no boss sequence here, so the UI is turned back on right after the frame ends.
		SetActiveBattleUI(true);

		StartCoroutine(_CallActorFieldSequence_Start());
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
	/// Adds one empty player group for the first field; the arena makes no further fields.
	/// </summary>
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
		yield return null;
	}
}
