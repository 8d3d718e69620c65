/*
 * Runs an actor's special skill as a queue of actions, each played as one animation. Enter fills
 * the queue, picks a special target and starts the first action through DoNextAction. Execute
 * drives the current action each frame and, when its animation is almost over, pops the next one.
 * Exit calls UseSkill on the active skill, reports its stack and stops the visual effects. Both
 * Enter and Exit raise eventChangeUsingSpecialSkill with Helper_Skill.useingSkill as it stands
 * right after Helper_Skill.UseSkill(owner), and any action that cannot start sends the actor back
 * to Idle.
 */
using UnityEngine;
using GDS_ClientDefine;
using System;

public class ActorFSM_ActiveSpecialSkill : FSMState<Actor>
{
    
    private ActorFSM_ActiveSpecialSkill() { }
	/// <summary>
	/// One instance serves every actor. Each actor's progress lives on the owner (actorSkill,
	/// specialSkillTarget), so any field kept on this object would be shared by all actors.
	/// </summary>
	private static readonly ActorFSM_ActiveSpecialSkill instance = new ActorFSM_ActiveSpecialSkill();
	/// <summary>
	/// Each action animation starts at this fraction of its length. DoNextAction passes 0.1 as the
	/// third argument of PlayAnimation, so the first tenth of each clip is skipped.
	/// </summary>
	private static float start_ratio;
	private static float end_ratio;

    static ActorFSM_ActiveSpecialSkill()
    {
		start_ratio = 0.1f;
		end_ratio = 0.9f;
    }

	public static ActorFSM_ActiveSpecialSkill Instance
	{
		get { return instance; }
	}

    /// <summary>
    /// Because the instance is shared, subscribers hear about every actor's special skill, not just
    /// one.
    /// </summary>
    public event Action<bool> eventChangeUsingSpecialSkill;

    /// <summary>
    /// Queues the special skill's actions, picks its target and starts the first action.
    /// </summary>
    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.SpecialSkill;

        Helper_Skill.UseSkill(owner);
        if (eventChangeUsingSpecialSkill != null)
        {
            eventChangeUsingSpecialSkill(Helper_Skill.useingSkill);
        }

        owner.isShowingSpecialBGEffect = true;
        // The queue must be filled before DoNextAction pops from it. The special target is found
        // before the first action so that an ATTACK action can pick it up.
        owner.actorSkill.RemainSpecialSkill_Listup();
        owner.actorSkill.FindSpecialTarget();

        // The skill ends at once if the actor is in a no-skill state, the queue yields nothing, or
        // the first skill action has no matching SkillInfo.
        if (!DoNextAction(owner))
        {
            owner.ChangeState(ActorFSM_Idle.Instance);
        }
    }

    public override void Execute(Actor owner, float _delta_time)
    {
		GDS_SpecialSkill curSpecialSkill = owner.actorSkill.cur_special_action;
		// A null current action means no action is running, and the actor returns to Idle.
		if (curSpecialSkill != null)
		{
			// 끝났으면
			if (owner.actorAnimation.IsAlmostEnd())
			{
				// auto스킬 처리
                SkillInfo curSkillinfo = owner.actorSkill.CurUsingSkill;
                // Only a skill whose script type is Auto fires the AutoSkillFire passive procs
                // when its action finishes.
                if (curSkillinfo != null &&
                    curSkillinfo.Script.SkillType == GDE_SkillType.Auto)
                {
                    // PASSIVE AUTO
                    owner.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.AutoSkillFire, null, false, false);
                }

                // 공격간격인 경우, 다음 액션 진행. 그래서 Process가 여러 번 실행될 수 있다.
				if (!DoNextAction(owner))
				{
                    owner.ChangeState(ActorFSM_Idle.Instance);
				}
			}
			else
			{
				// While the animation plays, the action type picks the per-frame driver. ATTACK
				// uses the normal attack routine, SKILL_1 to SKILL_3 run the current skill scaled
				// by the action's RatioPower with the special flag set, and any other type only
				// plays out.
				ANIM_STATE animState = Helper_Animation.ConvertAnimState(curSpecialSkill.ActionType);

				switch (animState)
				{
					case ANIM_STATE.ATTACK:
						Helper_FSMSkill.Execute_NormalAttack(owner);
						break;

					case ANIM_STATE.SKILL_1:
					case ANIM_STATE.SKILL_2:
					case ANIM_STATE.SKILL_3:
						{
							var curSkillinfo = owner.actorSkill.CurUsingSkill;
							Helper_FSMSkill.Execute_SkillAttack(owner, curSkillinfo, true, curSpecialSkill.RatioPower, _delta_time);
						}
						break;

					default:
						break;
				}
			}
		}
		else
		{
			owner.ChangeState(ActorFSM_Idle.Instance); 
		}
    }

    public override void Exit(Actor owner)
    {
		// The active skill is consumed and its current and maximum stack are sent to the event
		// handler only when an active skill exists.
		if (owner.actorSkill.ActiveSkill != null)
		{
			owner.actorSkill.ActiveSkill.UseSkill();
            owner.eventHandle.OnChangedSkillStack(owner.actorSkill.ActiveSkill.Script,
						owner.actorSkill.ActiveSkill.CurrStack,
						owner.actorSkill.ActiveSkill.MaxStack);
		}

		owner.isShowingSpecialBGEffect = false;

		Helper_Skill.UseSkill(owner);

        if (eventChangeUsingSpecialSkill != null)
        {
            eventChangeUsingSpecialSkill(Helper_Skill.useingSkill);
        }

		// Material, pause and blur effects are stopped before Common_Exit and before the idle
		// animation event is sent.
		Helper_FSMSkill_Effect.Material_Stop(owner);
		Helper_FSMSkill_Effect.Clear_Material_Stop_ForStruck(owner);
		Helper_FSMSkill_Effect.Pause_Stop(owner);
		Helper_FSMSkill_Effect.Blur_Stop(owner);

		Helper_FSMSkill.Common_Exit(owner);

		// specialSkillTarget is used only by this state and is cleared on every exit.
		owner.specialSkillTarget = null;
		owner.eventHandle.OnPlayAnimation(owner, ANIM_STATE.IDLE);

		Helper_ScreenEffect.Stop_BGEffect(owner);
    }

	/// <summary>
	/// Pops the next queued action, starts it and returns true. It returns false when the actor is
	/// in a no-skill state, when the queue is empty, or when a skill action has no SkillInfo for
	/// its animation slot.
	/// </summary>
	private bool DoNextAction(Actor owner)
	{
		if (owner.IsDontSkillState())
		{
			return false;
		}

		GDS_SpecialSkill nextSpecialSkill = owner.actorSkill.PopRemainSpecialSkillAction();
		
		if (nextSpecialSkill != null)
		{
			owner.actorSkill.ClearRushKnockBackBlockTarget();

			owner.actorAnimation.PlayAnimation(Helper_Animation.ConvertAnimState(nextSpecialSkill.ActionType), nextSpecialSkill.PlaySpeed, start_ratio);

			ANIM_STATE animType = Helper_Animation.ConvertAnimState(nextSpecialSkill.ActionType);
			if (animType == ANIM_STATE.ATTACK)
			{
				// 일반 공격 동작
				// 특수기에서 사용된 타겟이 유효하다면 이어서 실행
				if (null != owner.specialSkillTarget &&
					 owner.actorType != owner.specialSkillTarget.actorType)
				{
					// The special target replaces actionTarget only when its actorType differs
					// from the owner's.
					owner.actionTarget = owner.specialSkillTarget;
				}

				if (null == owner.actionTarget)
				{
					// If there is neither a usable special target nor an earlier actionTarget, the
					// owner falls back to its own search.
					owner.actionTarget = owner.FindNearWeekElementEnemy();
				}

				owner.TeamFowardToActor(owner.actionTarget);
			}
			else
			{
				// 스킬
                SkillInfo curSkillInfo = owner.actorSkill.FindSpecialSkillInfo(animType);
				// A missing skill aborts the whole special skill, and the caller then switches to
				// Idle.
				if (curSkillInfo == null)
				{
					if (Debug.isDebugBuild)
					{
						Debug.LogError(string.Format("Not found skill for special_skill. '{0}' of '{1}'",
							animType, owner.actorScript.InName));
					}

					return false;
				}

				owner.eventHandle.OnPlayAnimation(owner, Helper_Animation.ConvertAnimState(nextSpecialSkill.ActionType));

				// RotateToTarget reads CurUsingSkill.Script after this call. The bool result of
				// StartSkillFire is not checked here, unlike in ActorFSM_AutoSkill.
				owner.actorSkill.StartSkillFire(curSkillInfo);
				Helper_FSMSkill.RotateToTarget(owner, owner.actorSkill.CurUsingSkill.Script);

				owner.actorSkill.PrintFireSkillInfluence(curSkillInfo.Script);
			}

			return true;
		}

		return false;
	}
}
