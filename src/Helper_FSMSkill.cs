/*
 * Skill helpers for an actor's state machine. They consume pending animation events and hand each
 * one to AttackProcessor as a normal or skill attack, turn the actor toward its first target,
 * reset skill state on exit, and fire passive proc skills whose conditions hold. Each event is
 * popped once, so a later call sees only the events still pending.
 */
using System.Collections.Generic;
using UnityEngine;

public class Helper_FSMSkill
{
	public static void Execute_NormalAttack(Actor owner)
	{
		bool isLastEvent = false;
		// At most one HIT and one PROJECTILE event are consumed per call. Each is passed on with
		// the animation's total count of that event type and whether it was the last.
		AnimEvent animEvent = owner.actorAnimation.PopEvent(ANIMEVENT_TYPE.HIT, out isLastEvent);
		if (null != animEvent)
		{
			int totalCountOfEvents = owner.actorAnimation.GetTotalEventCount(ANIMEVENT_TYPE.HIT);
			AttackProcessor.FireNormal_Instance(owner, totalCountOfEvents, isLastEvent, animEvent);
		}

		animEvent = owner.actorAnimation.PopEvent(ANIMEVENT_TYPE.PROJECTILE, out isLastEvent);
		if (null != animEvent)
		{
			int totalCountOfEvents = owner.actorAnimation.GetTotalEventCount(ANIMEVENT_TYPE.PROJECTILE);
			AttackProcessor.FireNormal_Projectile(owner, totalCountOfEvents, isLastEvent, animEvent);
		}
	}

	public static void Execute_SkillAttack(Actor owner, SkillInfo usingSkill, bool isFromSpecialSkill, float specialSkillPower, float _delta_time)
	{
		if (null != owner && true == owner.IsValidActor() && null != usingSkill)
		{
			// Rush knock-back skills go to their own helper on every call, without popping an
			// animation event here.
			if (usingSkill.Script.AreaEffectType == GDE_AreaEffectType.RushKnockBack)
			{
				Helper_FSMSkill_Rush.Execute_RushSkill(owner, usingSkill, isFromSpecialSkill, specialSkillPower, _delta_time);
			}
			else
			{
				bool isLastEvent = false;
				ANIMEVENT_TYPE eventType;
				AnimEvent animEvent = owner.actorAnimation.PopEvent_BySkillFireType(usingSkill.Script.SkillFireType, out isLastEvent, out eventType);

				if (null != animEvent)
				{
					int totalCountOfEvents = owner.actorAnimation.GetTotalEventCount(eventType);
					// Targets are searched again for each event, so every hit of a multi-event
					// skill uses the targets present at that moment.
					List<Actor> targets = owner.actorSkill.FindTargetList(usingSkill.Script);
					AttackProcessor.FireSkill(owner, targets, usingSkill.Script, totalCountOfEvents, isLastEvent, isFromSpecialSkill, specialSkillPower, animEvent);
				}
			}
		}
	}

	public static void RotateToTarget(Actor owner, GDS_ClientDefine.GDS_Skill skill_script)
	{
		if (null != owner && true == owner.IsValidActor() && null != skill_script)
		{
			// Skills aimed at no one are treated like ally skills and leave the facing unchanged.
			if (GDE_TargetType.Friend == skill_script.TargetType || GDE_TargetType.None == skill_script.TargetType)
			{
				return; // 우군 타입은 회전 X.
			}

			Actor firstTarget = owner.actorSkill.FindFirstTarget(skill_script);
			if (null != firstTarget)
			{
				if (Helper_Skill.IsForceFirstTargetForward(skill_script))
				{
					owner.TeamFowardToActor(firstTarget);
				}
				else
				{
					owner.RotationToActor(firstTarget);
				}
			}
		}
	}
	
	/// <summary>
	/// Clears what a skill state set up, so the next state starts without a stale action target,
	/// teleport hit or rush block list. owner must not be null.
	/// </summary>
	public static void Common_Exit(Actor owner)
	{
		owner.actorSkill.FinishedSkillFire();
		owner.actionTarget = null;
		owner.teleportHitTarget.End();
		owner.ResetGlobalCooltime();
		owner.actorSkill.ClearRushKnockBackBlockTarget();
	}

	public static bool FirePassiveProcSkill(Actor _owner, ActorSkillTarget _skillTarget, List<SkillInfo> _passive_proc_skill, Actor prevTarget, int damage = 0)
	{
		SkillInfo skillInfo = null;
		bool nIsFirePassiveProcSkill = false;

		if( _owner.IsValidActor() == false )
		{
			return false ;
		}
		if( _passive_proc_skill == null || _passive_proc_skill.Count == 0 )
		{
			return false;
		}
		


		for( int i = 0, imax = _passive_proc_skill.Count; i < imax; ++i)
		{
			

			// Re-checks the live count because a fired skill can shrink the list during the loop.
			// Logging reports index i and the live count without indexing the list.
			if( i >= _passive_proc_skill.Count )
			{
				string str = string.Format("[Fire Passive Proc Skill] - Actor : {0}, Index : {1}, Count : {2}", _owner.name, i, _passive_proc_skill.Count);
				ExceptionHandler.Instance.SendLog(str);
				break;
			}
			skillInfo = _passive_proc_skill[i];

			// Every passing skill fires in list order after its UseSkill call, and the return
			// value reports whether any of them fired.
			if (ActorSkillState.CheckPassiveProcState(_owner, skillInfo, damage))
			{
				//스킬 쿨타임 시간 갱신하기
				skillInfo.UseSkill();
				nIsFirePassiveProcSkill = true;

				//피격 데미지 무시, HIT or Struck 블록 스킬인 경우
				if (skillInfo.Script.PassiveProcType == GDE_PassiveProcType.StruckDamageBlock || skillInfo.Script.PassiveProcType == GDE_PassiveProcType.NormalHitDamageBlock || skillInfo.Script.PassiveProcType == GDE_PassiveProcType.StruckNormalHitBlock)
				{
					_owner.actorSkill.PrintFireSkillInfluence(skillInfo.Script);
					// A damage-block skill ends the loop without looking for targets, so skills
					// after it are not checked on this call.
					break;
				}


				//타겟 찾기
				_skillTarget.FindPassiveProcTargets(skillInfo.Script, prevTarget);
				//스킬 사용하기
				AttackProcessor.FireSkill_PassiveProc(_owner, _skillTarget.PassiveProcTargetList, skillInfo.Script);
				// The shared target list is emptied after each fire so the next proc skill
				// searches from scratch.
				_skillTarget.ClearPassiveProcTargetList();
			}
		}
		return nIsFirePassiveProcSkill;
	}
}
