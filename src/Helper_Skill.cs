/*
 * Static helpers for the battle skill system. They classify a GDS_Skill record by cast style,
 * targeting and result, and pick targets by screen-space distance or by distance from an attacker.
 * When an enemy casts, they send counter-skill prompts to player actors. A static list records
 * which actors are using a skill; UseSkill toggles membership in it and advances per-side counters
 * behind SlowEffect. All of this state is static, so every caller shares it.
 */
using UnityEngine;
using System.Collections.Generic;

using GDS_Skill = GDS_ClientDefine.GDS_Skill;

public class Helper_Skill
{
	
	#region fsm
	
	/// <summary>
	/// skill이 step형 fsm으로 구현하가에 합당한지.
	/// </summary>
	public static bool IsCastSkillFSM(GDS_Skill script)
	{
		// The cast-style step FSM applies only to a non-passive skill whose cast type is exactly
		// Cast; a null script yields false.
		if (null == script) return false;
		if (GDE_SkillType.Passive == script.SkillType) return false;
		if (GDE_SkillCastType.None == script.SkillCastType) return false;
		if (GDE_SkillCastType.Cast.Equals(script.SkillCastType) == false) return false;
		
		return true;
	}
	
	/// <summary>
	/// 집중형 스킬인지.
	/// </summary>
	public static bool IsFocusSkillFSM(GDS_Skill script)
	{
		// Same gate as IsCastSkillFSM, but the cast type must be Focus.
		if (null == script) return false;
		if (GDE_SkillType.Passive == script.SkillType) return false;
		if (GDE_SkillCastType.None == script.SkillCastType) return false;
		if (GDE_SkillCastType.Focus.Equals(script.SkillCastType) == false) return false;
		
		return true;
	}
	
	public static bool IsPassiveSkillFSM(GDS_Skill script)
	{
		// The reverse of the two checks above: true only for a Passive skill whose cast type is
		// None, so a passive with any cast type set is rejected.
		if (null == script) return false;
		if (GDE_SkillType.Passive != script.SkillType) return false;
		if (GDE_SkillCastType.None != script.SkillCastType) return false;
		
		return true;
	}
	
	/// <summary>
	/// 단일 대미지 처리을 해야하는 스킬인가?
	/// </summary>
	public static bool IsSingleTargetDamage(GDS_Skill script, int total_sync_count)
	{
		if (null != script)
		{
			// Both limits must be at most 1. For example, total_sync_count 1 with MaxMultiTarget 3
			// gives false, and zero or negative values count as single.
			bool b = true;
			if (true == b) b = (1 >= total_sync_count) ? true : false;
			if (true == b) b = (1 >= script.MaxMultiTarget) ? true : false;
			return b;
		}
		return false;
	}
	
	/// <summary>
	/// 처음공격하는 놈의 방향으로 강제로 방향을 맞춰줄것인가? for 브롤리..
	/// </summary>
	public static bool IsForceFirstTargetForward(GDS_Skill script)
	{
		if (null != script)
		{
			// Reads the SetFront flag straight from the skill data.
			return script.SetFront;
		}
		return false;
	}
	
	/// <summary>
	/// 스킬이 애니메이션으로 실행중인 타입인지
	/// </summary>
	public static bool IsNeedAnimation(GDS_Skill script)
	{
		if (null != script)
		{
			// Only Active and Auto skills play an animation; every other skill type returns false.
			switch (script.SkillType)
			{
			case GDE_SkillType.Active:
			case GDE_SkillType.Auto:
				return true;
			}

			return false;
		}
		
		// A null script returns true here, unlike the other predicates, which return false on
		// null.
		return true;
	}

	/// <summary>
	///  리더 스킬인지 체크
	/// </summary>
	public static bool IsLeaderSkill(GDS_Skill script)
	{
		if (null != script)
		{
			return script.SkillCastType.Equals(GDE_SkillCastType.LeaderSkill);
		}
		
		return false;
	}

	/// <summary>
	/// 스킬 어택 싱크 체크 
	/// 스킬 데이터에서 설정한 어택 싱크와 애니메이션에 설정된 어택 이벤트 카운트가 맞지 않으면 로그를 출력 
	/// </summary>
	public static bool CheckValidSkillAttackSync(Actor owner, GDS_Skill skill_script, ANIM_STATE eAnimState)
	{
		// Only Melee, Projectile and InstantRange skills are checked. The real count is the
		// PROJECTILE plus HIT events in the animation state, so 2 PROJECTILE and 1 HIT against
		// MultiFireCount 3 passes silently. A mismatch only logs, and only in debug builds.
		switch(skill_script.SkillFireType)
		{
		case GDE_SkillFireType.Melee:
		case GDE_SkillFireType.Projectile:
		case GDE_SkillFireType.InstantRange:
			{
				int iRealAttackSyncCount = owner.actorAnimation.GetTotalEventCount(eAnimState, ANIMEVENT_TYPE.PROJECTILE);
				iRealAttackSyncCount += owner.actorAnimation.GetTotalEventCount(eAnimState, ANIMEVENT_TYPE.HIT);

				if (skill_script.MultiFireCount != iRealAttackSyncCount && Debug.isDebugBuild)
					Debug.LogError(string.Format("invalid attack sync count..  {0}[{1}].skill_ID[{2}]]: ANIM_STATE:{3}, script_count='{4}', sync_count='{5}'", owner.actorScript.InName, owner.actorScript.ID, skill_script.ID, eAnimState, skill_script.MultiFireCount, iRealAttackSyncCount));

			}
			break;
		}

		// The result is true in every case, so callers cannot use it to reject a skill.
		return true;
	}

	/// <summary>
	/// 스킬타입이 타켙형인가?
	/// </summary>
	public static bool IsEnemyTargetSkill(GDS_Skill skill_script)
	{
		if (null != skill_script)
		{
			return GDE_TargetType.Enemy == skill_script.TargetType;
		}
		return false;
	}

	/// <summary>
	/// 강제 이동형 CC 스킬인가(끌어오기, 당기기)
	/// </summary>
	public static bool IsCC_ForceMove(GDS_Skill skill_script)
	{
		if (null != skill_script)
		{
			// Pull, KnockBack and Attract move the target; every other result type, and a null
			// script, gives false.
			switch(skill_script.SkillResultType)
			{
			case GDE_SkillResultType.Pull:
			case GDE_SkillResultType.KnockBack:
			case GDE_SkillResultType.Attract:
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 순간이동 대미지 타입에 따른 검출방식
	/// </summary>
	public static bool IsNewSearchTarget_ForTeleportHit(TELEPORT_HIT_TYPE eTeleportHitType)
	{
		switch(eTeleportHitType)
		{
		// Only the two placements relative to the target call for a fresh target search.
		case TELEPORT_HIT_TYPE.ToForwardOfTarget:
		case TELEPORT_HIT_TYPE.ToBackwardOfTarget:
			return true;
		}
		return false;
	}

	/// <summary>
	/// 첫번째 특수 스킬과 타겟 타입이 같은가?
	/// </summary>
	public static bool IsSameTargetTypeOfFirstSpecialSkill(Actor owner, GDS_Skill useSkillScript)
	{
		// Every link must be present and valid (the owner, its special-skill target and its first
		// special skill) before the two target types are compared.
		if (null != owner && true == owner.IsValidActor()
			&& null != owner.specialSkillTarget && true == owner.specialSkillTarget.IsValidActor()
			&& null != owner.actorSkill.firstSpecialSkill && null != useSkillScript
			&& owner.actorSkill.firstSpecialSkill.TargetType == useSkillScript.TargetType)
		{
			return true;
		}
		return false;
	}

	
	/// <summary>
	/// 이펙트 포인트로부터 범위안에 있느냐?
	/// </summary>
	public static Actor FindSpecialSkillTarget(Vector3 point, List<Actor> actorList)
	{
		if (null == actorList) return null;

		// The start value is above the range cap below, so the first in-range actor always
		// replaces it.
		float fMinDistance = 99999;
		Actor findTarget = null;

		for(int i=0, _cnt = actorList.Count; i<_cnt; ++i)
		{
			if (true == actorList[i].IsValidActor())
			{
				// Distances are measured in screen space through Camera.main, with each actor
				// sampled one unit above its position.
				Vector3 vTarget = Camera.main.WorldToScreenPoint(point);
				Vector3 vActor = Camera.main.WorldToScreenPoint(actorList[i].actorTransform.position + new Vector3(0, 1, 0));

				// The squared distance includes the projected z, which is depth from the camera in
				// world units, not pixels. Divided by 100 and capped at 8000, the cutoff is a
				// squared distance of 800000, about 894 pixels; an actor 300 px away gives 900 and
				// is accepted.
				float fDistance = Mathf.Abs(Vector3.SqrMagnitude(vTarget - vActor));
				fDistance = fDistance / 100.0f;

				float fRange = 8000;
				if (fRange > fDistance)
				{
					// The strict comparison keeps the earlier actor on ties.
					if (fMinDistance > fDistance)
					{
						fMinDistance = fDistance;
						findTarget = actorList[i];
					}
				}
			}
		}
		return findTarget;
	}

	/// <summary>
	/// 목표들과의 거리를 구해 정렬한다.
	/// </summary>
	public static void SortDistance(Actor attacker, List<Actor> targets)
	{
		// Each non-null target gets its distance cached on distanceOfSkillTarget before the list
		// is sorted with SkillTargetComparer.GetDistance(). Null entries stay in the list that is
		// passed to Sort.
		if (null != attacker && true == attacker.IsValidActor() && null != targets)
		{
			for(int i=0, iMax = targets.Count; i<iMax; ++i)
			{
				if (null != targets[i])
				{
					targets[i].distanceOfSkillTarget = attacker.GetDistance(targets[i]);
				}
			}
			targets.Sort(SkillTargetComparer.GetDistance());
		}
	}


	/// <summary>
	/// 스킬카운터 액티브
	/// </summary>
	public static void ActiveCounterSkill(Actor target)
	{
		// A null target ends the call with no prompts; FindCastingEnemy passes null when no enemy
		// is casting.
		if (null == target)
		{
			return;
		}
		bool bOK = false;
		List<Actor> listPlayer = target.battleStage.GetActorList(ActorType.Player);
		if (null == listPlayer || listPlayer.Count <= 0)
		{
			return;
		}
		int iMax = listPlayer.Count;
		Actor actor = null;
		for (int i = 0; i < iMax; ++i)
		{
			actor = listPlayer[i];
			bOK = false;
			// Only valid players flagged with CounterSkill and holding an ActiveSkill are
			// notified. Those without an ActiveSkill get no call at all, not even false.
			if (null != actor && true == actor.actorSkill.CounterSkill && true == actor.IsValidActor())
			{
				if (actor.actorSkill.ActiveSkill == null)
					continue;

				GDS_Skill script = actor.actorSkill.ActiveSkill.Script;

				// A Front-area skill needs the caster within AreaEffectRange of the target; any
				// other area type may always counter.
				if (script.AreaEffectType == GDE_AreaEffectType.Front)
				{
					if (actor.GetDistance(target) <= script.AreaEffectRange)
					{
						bOK = true;
					}
				}
				else
				{
					bOK = true;
				}

				actor.eventHandle.OnChangeCanuseCounterSKill(bOK, target);
			}
		}
	}

	/// <summary>
	/// 스킬카운터 디액티브
	/// </summary>
	public static void DeactiveCounterSkill(Actor target)
	{
		// Sends false to every valid counter-capable player, including those ActiveCounterSkill
		// skipped for lacking an ActiveSkill.
		if (null != target)
		{
			List<Actor> listPlayer = target.battleStage.GetActorList(ActorType.Player);
			if (null != listPlayer && 0 < listPlayer.Count)
			{
				Actor actor = null;
				for (int i = 0, iMax = listPlayer.Count; i < iMax; ++i)
				{
					actor = listPlayer[i];
					if (null != actor && true == actor.actorSkill.CounterSkill && true == actor.IsValidActor())
					{
						actor.eventHandle.OnChangeCanuseCounterSKill(false, target);
					}
				}
			}
		}
	}

	/// <summary>
	/// Actors in the middle of a skill, in the order they started; useingSkill is true while any
	/// remain.
	/// </summary>
	static List<Actor> UseSkillActors = new List<Actor>();
	public static bool useingSkill
	{
		get
		{
			return UseSkillActors.Count > 0;
		}
	}

	public static void UseSkill(Actor owner)
	{
		// Each call toggles membership, so every start must be matched by one more call to end it.
		// The slow counter advances only on the adding call.
		if (!UseSkillActors.Contains (owner))
		{
			SkillCountCheck (owner);
			UseSkillActors.Add (owner);
		}
		else
		{
			UseSkillActors.Remove(owner);
		}
	}

	public static bool CheckUseSkillActor(Actor owner)
	{
		if (UseSkillActors.Contains (owner))
			return true;

		return false;
	}

	public static bool LastUseSkillActor(Actor owner)
	{
		int UseSkillActorCount = UseSkillActors.Count;
		bool IsTrue = false;

		if (UseSkillActorCount > 0)
		{
			// True only when owner is the most recently added actor still in the list.
			IsTrue = UseSkillActors [UseSkillActors.Count - 1] == owner;
		}
		
		return IsTrue;
	}

	/// <summary>
	/// 스킬카운터 체크
	/// </summary>
	public static void FindCastingEnemy(Actor owner)
	{
		// 캐스팅 중인 적 찾기
		List<Actor> listEnemy = owner.battleStage.GetActorList(ActorType.Enemy);
		if (null != listEnemy && 0 < listEnemy.Count)
		{
			// Only the first enemy in SkillCast state is considered. Find returns null when none
			// is casting, and ActiveCounterSkill ignores null.
			Actor actorTarget = listEnemy.Find(_enemy => null != _enemy && ActorStateType.SkillCast == _enemy.curState);
			ActiveCounterSkill(actorTarget);
		}
	}

	#endregion

	#region AR Slow Effect
	
	/// <summary>
	/// Holds the outcome of the latest SkillCountCheck from either side, so an enemy skill can
	/// clear a slow set by a player skill.
	/// </summary>
	static bool _slow = false;
	public static bool SlowEffect
	{
		get { return _slow; }
	}

	static int playerSkillCount = 0;
	static int enemySkillCount = 0;

	static int userCount = 0;
	static int enemyCount = 0;

	static void SkillCountCheck(Actor owner)
	{
		if (owner.isPlayerType)
		{
			// Random.Range with equal int bounds returns that bound, so the target is 5. Player
			// skills 1 to 4 leave slow false; the 5th sets it and restarts the count.
			if(playerSkillCount == 0)
				userCount = UnityEngine.Random.Range(5, 5);

			playerSkillCount++;

			_slow = userCount == playerSkillCount;

			if (_slow)
				playerSkillCount = 0;
		}
		else
		{
			// Enemy skills keep their own counter and target, drawn the same way.
			if (enemySkillCount == 0)
				enemyCount = UnityEngine.Random.Range(0, 0);

			enemySkillCount++;

			_slow = enemyCount == enemySkillCount;

			if(_slow)
				enemySkillCount = 0;
		}
	}

	#endregion

	public static int FindLeaderSKillArea(GDS_Skill _script)
	{
		int LeaderSkillIndex = 0;

		// Checks run in order, element before contents, so Fire with PvP gives Fire. Only a skill
		// with neither requirement maps to All, and unmatched combinations return 0.
		if (_script.ReqElement == GDE_ReqElement.None && _script.ReqContents == GDE_ReqContents.None)
			return (int)GDSEtcEnumConfig.LeaderSkillArea.All;

		if (_script.ReqElement == GDE_ReqElement.Fire)
			return (int)GDSEtcEnumConfig.LeaderSkillArea.Fire;

		if (_script.ReqElement == GDE_ReqElement.Water)
			return (int)GDSEtcEnumConfig.LeaderSkillArea.Water;

		if (_script.ReqElement == GDE_ReqElement.Earth)
			return (int)GDSEtcEnumConfig.LeaderSkillArea.Earth;

		if (_script.ReqContents == GDE_ReqContents.PvE)
			return (int)GDSEtcEnumConfig.LeaderSkillArea.Dungeon;

		if (_script.ReqContents == GDE_ReqContents.PvP)
			return (int)GDSEtcEnumConfig.LeaderSkillArea.ArenaTeam;

		if (_script.ReqContents == GDE_ReqContents.Raid)
			return (int)GDSEtcEnumConfig.LeaderSkillArea.RaidBoss;
		
		return LeaderSkillIndex;
	}

	/// <summary>
	/// 특수 스킬 버튼을 누를 수 있는가.
	/// </summary>
	public static bool IsUsableSpecialSkill(Actor owner)
	{
		// Delegates entirely to ActorSkillState.CheckSpecialSkillState.
		return ActorSkillState.CheckSpecialSkillState(owner);
	}

	/// <summary>
	/// 시전 중인 궁극기를 끊는다(시전 바를 내리고 반격 알림을 거둔다).
	/// </summary>
	public static void CancelActiveSkill(Actor owner)
	{
		if (null == owner)
			return;

		// The casting bar is lowered first. An enemy's counter prompts are then withdrawn from the
		// players, and finally the skill is finished on the owner's actorSkill.
		if (null != owner.hpBarUI && owner.hpBarUI.casting.isActiveCastingBar)
		{
			owner.hpBarUI.casting.DeactiveCastingBar();
		}

		if (owner.actorType == ActorType.Enemy)
		{
			DeactiveCounterSkill(owner);
		}

		owner.actorSkill.FinishedSkillFire();
	}
}
