using UnityEngine;
using System.Collections;
using System.Collections.Generic;	// Import Generic List<>
using System;		// Import Exception
using UnityEngine.UI;


public partial class BattleStage_TeamArena : BattleStage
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

	/// <summary>
	/// Win, lose and time-over share one timing: 1 second before the pose, then 3 seconds of pose
	/// before the result window opens.
	/// </summary>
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
		// On a loss the enemy side takes the victory pose.
		ApplyVictoryPose(ActorType.Enemy);
		yield return new WaitForSeconds(3f);
		
		OpenTeamArenaResultWindow();
	}
	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return new WaitForSeconds(1f);
		// A time-over is shown like a loss, with the enemy side posing.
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

		// The battle timer is reset before the start sequence runs, so each round begins with the
		// full limit.
		StartCoroutine(OnProcess_StartBattleRound(_round));
	}
	
	private IEnumerator OnProcess_StartBattleRound(int _round)
	{
		// Only the first round waits for loading and plays the field start effect; later rounds go
		// straight to the start sequence.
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
			// Particles are paused right after they start so they stay frozen until the round
			// sequence resumes them.
			ParticleAccessor.PauseAll();

			yield return new WaitForSeconds(0.5f);			
		}

		// The board is started inactive here and only set active once any event camera has gone.
		BoardAccessor.Start(false);
		ParticleAccessor.Resume();
		
		SoundAccessor.PlaySFX_WithForceIndex(SoundData.SFX.StartBattle_Team_1, 1f);
		yield return new WaitForSeconds(2f);
		
		ReadyPhase.SetActive(false);
		StartBattlePhase.SetActive(true);
		
		SoundAccessor.PlaySFX_WithForceIndex(SoundData.SFX.StartBattle_2, 1f);
		yield return new WaitForSeconds(2f);
		
		SoundAccessor.PlayBGM(sound_BGM, true);
		
		// The camera's final scroll position is fixed to its unbounded position before play
		// begins.
		CameraAccessor.SetFinalScrollPosition(CameraAccessor.GetScrollPos_WithoutBound());
		
		yield return new WaitForSeconds(0.5f);
		
		ParticleAccessor.SetSpeedFactor(1f);

		// Waits for as long as an event camera exists; if it is never cleared, the board never
		// starts.
		while(null != eventCamera)
		{
			yield return null;
		}

		BoardAccessor.Start(true);
	}
	
	private IEnumerator IEnum_OnCacheTeamArenaActor(int _team_index)
	{
		// The cast assumes the temporary handle is a team arena handle; any other type gives null
		// and the next line throws.
		BattleHandle_TeamArena handle = battlehandle_temp as BattleHandle_TeamArena; 
		BattleActorDataGroup dupulicate_ingroup = handle.GetDupulicateInGroup(_team_index);
		BattleActorDataGroup dupulicate_postgroup = handle.GetDupulicatePostGroup(_team_index);
		
		// Groups that are null or already cleared are skipped; the in-group is generated before
		// the post-group.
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
