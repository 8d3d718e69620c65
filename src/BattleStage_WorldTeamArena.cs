using UnityEngine;
using System.Collections;
using System.Collections.Generic;	// Import Generic List<>
using System;		// Import Exception
using UnityEngine.UI;

public partial class BattleStage_WorldTeamArena : BattleStage
{
	public Camera			eventCamera		= null;
	public EventCameraSequenceInfo	sequenceInfo	= null;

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
		if (IsPlaying)
		{
			UpdateBattleCenterCamera();
		}
	}

	protected override IEnumerator OnProcess_Win()
	{
		yield return new WaitForSeconds(1f);
		ApplyVictoryPose(ActorType.Player);
		yield return new WaitForSeconds(3f);
		
		OpenTeamArenaResultWindow();
	}
	protected override IEnumerator OnProcess_Lose()
	{
		yield return new WaitForSeconds(1f);
		ApplyVictoryPose(ActorType.Enemy);
		yield return new WaitForSeconds(3f);
		
		OpenTeamArenaResultWindow();
	}
	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return new WaitForSeconds(1f);
		ApplyVictoryPose(ActorType.Enemy);
		yield return new WaitForSeconds(3f);
		
		OpenTeamArenaResultWindow();
	}
	protected override IEnumerator OnProcess_Continue()
	{
		yield return null;
	}		
	
	protected override IEnumerator OnCache()
	{
		PlayParticle_FieldStart();
		yield return null;
	}
		
	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		PlayParticle_FieldStart();
		yield return new WaitForSeconds(0.5f);
	}
	protected override IEnumerator OnProcess_NextBattleStart(int _field_index)
	{
		yield return null;
	}
	protected override IEnumerator OnProcess_FieldClear()
	{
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
	

	private void OnStartBattleRound(int _round)
	{
		InitBattleTime();

		StartCoroutine(OnProcess_StartBattleRound(_round));
	}
	
	/// <summary>
	/// Same round start sequence as the team arena stage: first-round load wait, two start sounds 2
	/// seconds apart, then BGM.
	/// </summary>
	private IEnumerator OnProcess_StartBattleRound(int _round)
	{
		if(0 == _round)
		{
			LoadTask_WaitForBattle loadTask = waitForBattleTask;
			if(null != loadTask)
			{
				while(false == loadTask.isLoadComplete)
				{
					yield return null;
				}
			}

			PlayParticle_FieldStart();
			ParticleAccessor.PauseAll();

			yield return new WaitForSeconds(0.5f);			
		}

		BoardAccessor.Start(false);
		ParticleAccessor.Resume();
		
		SoundAccessor.PlaySFX_WithForceIndex(SoundData.SFX.StartBattle_Team_1, 1f);
		yield return new WaitForSeconds(2f);
		
		ReadyPhase.SetActive(false);
		StartBattlePhase.SetActive(true);
		
		SoundAccessor.PlaySFX_WithForceIndex(SoundData.SFX.StartBattle_2, 1f);
		yield return new WaitForSeconds(2f);
		
		SoundAccessor.PlayBGM(sound_BGM, true);
		
		CameraAccessor.SetFinalScrollPosition(CameraAccessor.GetScrollPos_WithoutBound());
		
		yield return new WaitForSeconds(0.5f);
		
		ParticleAccessor.SetSpeedFactor(1f);

		// The board only goes active after the event camera reference becomes null.
		while(null != eventCamera)
		{
			yield return null;
		}

		BoardAccessor.Start(true);
	}
	
	private IEnumerator IEnum_OnCacheTeamArenaActor(int _team_index)
	{
		// Expects a world team arena handle; any other handle type makes the next call fail.
		BattleHandle_WorldTeamArena handle = battlehandle_temp as BattleHandle_WorldTeamArena; 
		BattleActorDataGroup dupulicate_ingroup = handle.GetDupulicateInGroup(_team_index);
		BattleActorDataGroup dupulicate_postgroup = handle.GetDupulicatePostGroup(_team_index);
		
		if(null != dupulicate_ingroup)
		{
			if(false == dupulicate_ingroup.isClear)
			{
				yield return OnGenerateTeamArenaActor(dupulicate_ingroup.teamIndex);
			}
		}
		
		if(null != dupulicate_postgroup)
		{
			if(false == dupulicate_postgroup.isClear)
			{
				yield return OnGenerateTeamArenaActor(dupulicate_postgroup.teamIndex);
			}
		}
	}
}
