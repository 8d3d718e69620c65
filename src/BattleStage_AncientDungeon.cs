/*
 * Runs a single-field boss battle that can fire a boss environment skill at fixed play-time
 * intervals when a guild raid event is set, and counts each time that skill goes off. OnCache
 * looks up the skill and subscribes to EnvSkill's fired event. While playing, UpdateBattleStage
 * drives the timer, and OnFiredEnvSkill counts matching fires and republishes the count. Release
 * unsubscribes and clears that state. A win goes to the handle and opens the reward window after
 * the victory pose, while losses and time-overs go through OnPreBattleLose with the lose window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDS_ClientDefine;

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
	/// <summary>
	/// Skill looked up from the raid event in OnCache; while it is null, no environment skill runs
	/// in this battle.
	/// </summary>
	GDS_ClientDefine.GDS_EnvSkill _bossEnvSkill;
	/// <summary>
	/// Running count of fires of _bossEnvSkill, raised by OnFiredEnvSkill and reset to zero in
	/// OnCache and ReleaseBossEnvSkill.
	/// </summary>
	int _bossEnvSkillCount;
	/// <summary>
	/// Latch that lets the skill fire once per multiple of the event time even when several updates
	/// see the same totalPlayTime; it is cleared on the first update off the multiple.
	/// </summary>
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
		return false;
	}

	protected override string GetSceneName_BattleUI()
	{
		return "battleUI_AncientDungeon";
	}

	public override void Init()
	{
		InitBattleStage();
	}

	public override void Release()
	{
		// Detaches the EnvSkill handler and clears the skill state before the shared stage release
		// runs.
		ReleaseBossEnvSkill();
		ReleaseBattleStage();
	}

	public override void TryBattle_Win()
	{
		StopBattle();
		handle.TryFinishBattle(BattleFinishType.Win);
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

		ApplyVictoryPose(ActorType.Player);

		yield return new WaitForSeconds(3.0f);

		UIMgr.OpenWindow(WindowType.winReward);
	}

	/// <summary>
	/// 전투 이벤트 - 메인 테스트를 위한 패배용 함수
	/// </summary>
	public override void TryBattle_Lose()
	{
		StopBattle();

		// The lose window type is handed to OnPreBattleLose; OnProcess_Lose itself opens no window
		// and only waits one plus three seconds.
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
		yield return new WaitForSeconds(1.0f);

		// Yielding on StartCoroutine waits until GenerateBattleTeamMember finishes, so StartBattle
		// runs only after the team is back on the field.
		yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));

		StartBattle();
	}

	protected override IEnumerator OnCache()
	{
		_bossEnvSkill = null;
		_bossEnvSkillCount = 0;

		// Only a positive event id is looked up; otherwise _bossEnvSkill stays null and
		// UpdateBossEnvSkill does nothing.
		if (0 < GameDB.Guild.GuildRaid_Event)
		{
			_bossEnvSkill = EnvSkill.GetDB(GameDB.Guild.GuildRaid_Event);
		}

		if (null != _bossEnvSkill)
		{
			// The handler is subscribed only when a skill exists; ReleaseBossEnvSkill unsubscribes
			// unconditionally, and removing a delegate that was never added has no effect.
			EnvSkill.eventFiredEnvSkill += OnFiredEnvSkill;
		}

		_fire_env_skill = false;

		yield return StartCoroutine(LoadBattleUI<BattleUI_AncientDungeon>());
	}

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		// 배틀 유아이 비활성
		SetActiveBattleUI(false);

		yield return new WaitForEndOfFrame();

		// 배틀 유아이 활성
		SetActiveBattleUI(true);

		yield return StartCoroutine(OnProcess_GenerateCurFieldActor());

		StartBattle();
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
		SetCurBattleField(GetStartFieldIndex());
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

	/// <summary>
	/// 보스 환경 스킬 해제
	/// </summary>
	void ReleaseBossEnvSkill()
	{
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
			// Nothing fires before the first full interval. With an event time of 30, play time 30
			// leaves remainder 0 and fires. Further updates still at 30 are blocked by the latch,
			// 31 leaves remainder 1 and clears the latch, and 60 fires again.
			if (totalPlayTime >= GameDB.Guild.GuildRaid_EventTime)
			{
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
		// Reference comparison: fires of any other environment skill are ignored, so only this
		// stage's boss skill is counted.
		if (_bossEnvSkill != fired_env_skill)
		{
			return;
		}

		_bossEnvSkillCount++;

		if (null != eventFierBossEvnSkill)
		{
			// Listeners receive the count after it is incremented, so the first fire sends 1.
			eventFierBossEvnSkill(_bossEnvSkillCount);
		}
	}
}
