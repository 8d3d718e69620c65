using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDS_ClientDefine;

/// <summary>
/// Pairs an actor type with the x position where it died.
/// </summary>
public struct ActorDeathPos
{
	public ActorType actorType;
	public float posX;

	public ActorDeathPos(ActorType _actor_type, float _pos_x)
	{
		actorType = _actor_type;
		posX = _pos_x;
	}
}

public class BattleStage_AncientDungeon : BattleStage
{
	const float BOSS_FIELD_FADE_TIME = 1.0f;  /// 보스 필드 페이드 시간

	string _bossModelName;
	string _bossBundle;
	SequenceView _bossSequence;

	GDS_ClientDefine.GDS_EnvSkill _bossEnvSkill;
	int _bossEnvSkillCount;
	bool _fire_env_skill;

	/// <summary> 보스에게 특수 기술을 발사했을 때 발생 </summary>
	public static event System.Action<int> eventFierBossEvnSkill;

	/// <summary> 보스 환경 스킬 카운트 </summary>
	public int BossEnvSkillCount { get { return _bossEnvSkillCount; } }

	/// <summary>
	/// 선 공격 가능 개수
	/// </summary>
	public override int maxBattleFieldCount { get { return 1; } }

	/// <summary>
	/// 자동 다음 필드로 이동 가능 여부
	/// </summary>
	/// <returns></returns>
	protected override bool IsAutoMoveNextField()
	{
		// The single boss field never advances on its own.
		return false;
	}

	protected override string GetSceneName_BattleUI()
	{
		return "battleUI_AncientDungeon";
	}

	/// <summary>
	/// 스테이지에 지정된 제한 시간
	/// </summary>
	/// <returns>The field battle time.</returns>
	public override int GetFieldBattleTime()
	{
		return (int)GameDB.BattleLimitTimeRaid;
	}

	/// <summary>
	/// 전투 스테이지 업데이트 
	/// </summary>
	protected override void UpdateBattleStage()
	{
		if (IsPlaying)
		{
			UpdateBattleCenterCamera();

			UpdateBossEnvSkill();
		}
	}

	protected override IEnumerator OnProcess_Win()
	{
		yield return new WaitForSeconds(1.0f);

		// One second passes before the pose, then three more before the result window opens.
		ApplyVictoryPose(ActorType.Player);

		yield return new WaitForSeconds(3.0f);

		OpenGuildEndlessRaidResultWindow();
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

	protected override IEnumerator OnProcess_Lose()
	{
		yield return new WaitForSeconds(1.0f);

		yield return new WaitForSeconds(3.0f);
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

		yield return new WaitForSeconds(3.0f);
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
		// Fades the field back in over BOSS_FIELD_FADE_TIME while the one-second wait below runs.
		StartCoroutine(_battleField.FadeTo(BattleField.MAX_FADE_VALUE, BOSS_FIELD_FADE_TIME, 0.0f));

		yield return new WaitForSeconds(1.0f);

		// 적 생성 코스트 리셋
		_fieldEnmData.MaxCostFromField(cur_field_index);

		// 적 생성 및 진행 몬스터 위치로 이동
		yield return StartCoroutine(GenerateEnemiesByTime(totalPlayTime));


		ApplyVictoryPose(ActorType.Player);

		StartCoroutine(_CallActorFieldSequence_Start());

		AnalyticsMgr.LogGameStart(GetGameStartParmas());
	}

	protected override IEnumerator OnCache()
	{
		if (IsValidBossSequence())
		{
			// load and cache _boss_sequence
			_bossSequence = PrefabManager.FetchSequence(_bossModelName);

			ResourceManager.LoadSequenceBundle(_bossModelName, _bossBundle, go =>
			{
				// The callback may run after the boss sequence was fetched; a new clone is made
				// only when the fetch gave nothing.
				if (!_bossSequence)
				{
					if (!go)
					{
					}
					else
					{
						GameObject clone = UnityEngine.Object.Instantiate<GameObject>(go) as GameObject;
						if (null == clone)
						{
						}
						else
						{
							BattleField _field_parent = BattleManager.GetBattleField();

							if (_field_parent)
							{
								Vector3 offset = _field_parent.GetBossNameOffset();

								// Small negative z places the boss sequence just in front of the
								// field.
								offset.z = -0.05f;
								clone.CachedTransform().parent = _field_parent.gameObject.CachedTransform();
								clone.CachedTransform().localPosition = offset;

								_bossSequence = clone.GetComponent<SequenceView>();

								// Kept hidden until the first battle start shows it.
								clone.SetActive(false);
							}
						}
					}
				}
			}, BundleEventType.RequestBossLoding);
		}

		// Reset on every cache so a previous run's skill and count do not carry over.
		_bossEnvSkill = null;
		_bossEnvSkillCount = 0;

		// A value of zero or less means no boss skill for this run.
		if (0 < GameDB.Guild.GuildRaid_Event)
		{
			_bossEnvSkill = EnvSkill.GetDB(GameDB.Guild.GuildRaid_Event);
		}

		if (null != _bossEnvSkill)
		{
			// The handler is added only when a skill exists; every OnCache with a skill adds one
			// more subscription.
			EnvSkill.eventFiredEnvSkill += OnFiredEnvSkill;
		}

		_fire_env_skill = false;

		AssetManager.LoadAssetByScene(GetSceneName_BattleUI(), AssetBundleType.AssetBundle_SceneUI);

		yield return null;
	}

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		// 배틀 유아이 비활성
		SetActiveBattleUI(false);

		yield return new WaitForEndOfFrame();

		// lock map camera
		BattleCameraPreset.LockMapCamera();

		// 보스 연출 유무
		if (false == IsValidBossSequence())
		{
			// 배틀 유아이 활성
			SetActiveBattleUI(true);
		}
		else
		{
			_bossSequence.SetTimeScale(1.0f);
			_bossSequence.Show();
			BattleCameraManager.instance.SetCameraEventState(true);

			// The sequence is shown before it is released; the field is cleared by reference
			// afterwards.
			PrefabManager.ReleaseSequence(ref _bossSequence);
		}

		// 로딩 country-bg 교체
		UIInLoading.ChangeCountryBG();

		// 액터 필드 시퀀스 호출
		StartCoroutine(_CallActorFieldSequence_Start());
	}

	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_NextBattleStart(int _field_index)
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
		yield return null;
	}

	bool IsValidBossSequence()
	{
		if (DataStorage.Option_Game.isSpecialBossSequence)
		{
			return !string.IsNullOrEmpty(_bossModelName) &&
				  !string.IsNullOrEmpty(_bossBundle);
		}

		return false;
	}

	/// <summary>
	/// 보스 환경 스킬 해제
	/// </summary>
	void ReleaseBossEnvSkill()
	{
		// Must match the subscription made in OnCache, or the static event keeps a reference to
		// this stage and calls it after release.
		EnvSkill.eventFiredEnvSkill -= new System.Action<GDS_ClientDefine.GDS_EnvSkill>(this.OnFiredEnvSkill);

		_bossEnvSkill = null;

		_bossEnvSkillCount = 0;

		_fire_env_skill = false;
	}

	/// <summary>
	/// 보스 환경 스킬 발동
	/// </summary>
	void UpdateBossEnvSkill()
	{
		if (null != _bossEnvSkill)
		{
			// Nothing fires before the first full interval has passed, so the skill never goes off
			// at time 0.
			if (totalPlayTime >= GameDB.Guild.GuildRaid_EventTime)
			{
				// Fires once per interval: totalPlayTime is in whole units, so with an interval of
				// 30 the skill fires at 30, 60, 90. The flag stops a repeat while the remainder
				// stays 0 across several updates.
				int _rate_time = totalPlayTime % GameDB.Guild.GuildRaid_EventTime;

				// 0
				if (_rate_time == 0 && false == _fire_env_skill)
				{
					_fire_env_skill = true;

					if (null != _bossEnvSkill)
					{
						EnvSkill.Execute(_bossEnvSkill.ID);
					}
				}
				// other
				else if (_rate_time != 0 && true == _fire_env_skill)
				{
					_fire_env_skill = false;
				}
			}
		}
	}

	void OnFiredEnvSkill(GDS_ClientDefine.GDS_EnvSkill fired_env_skill)
	{
		// Counts only the boss skill this stage loaded; other skills fired through the same static
		// event are ignored.
		if (_bossEnvSkill != fired_env_skill)
		{
			return;
		}

		_bossEnvSkillCount++;

		if (null != eventFierBossEvnSkill)
		{
			// Listeners receive the running total, starting at 1 for the first firing.
			eventFierBossEvnSkill(_bossEnvSkillCount);
		}
	}
}
