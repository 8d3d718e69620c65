/*
 * Serves as the decision hub for an actor with no conditions. Each frame, while the owner is
 * playing and has a target or could find one, it tries in fixed order: a pending cast bar, finding
 * a target (which may start a move), and the active skill. Only if neither the global nor the
 * attack cooldown is running does it then try the auto skill and finally a normal attack. The
 * first step that changes state ends the frame.
 */
using UnityEngine;

// 컨디션이 없는 기본 상태
public sealed partial class ActorFSM_Idle : FSMState<Actor>
{
	private ActorFSM_Idle()
	{
	}

	private static readonly ActorFSM_Idle instance = new ActorFSM_Idle();

	public static ActorFSM_Idle Instance
	{
		get { return instance; }
	}

	public override void Enter(Actor owner)
	{
		owner.curState = ActorStateType.Idle;

		owner.actorAnimation.PlayAnimation(ANIM_STATE.IDLE, 1.0f);
		owner.eventHandle.OnPlayAnimation(owner, ANIM_STATE.IDLE);
	}

	public override void Execute(Actor owner, float _delta_time)
	{
		if (false == owner.IsPlaying)
		{
			return;
		}

        if (null == owner.actionTarget && false == owner.battleStage.IsExistValidActor(owner.GetActorTargetType()))
		{
			return;
		}

		if (Process_SkillCast(owner))
		{
			return;
		}

		if (Process_FindTarget(owner))
		{
			return;
		}

		if (Process_ActiveSkill(owner))
		{
			return;
		}

		if (owner.isGlobalCooling)
		{
			return;
		}

		if (owner.actorAttack.IsAttackCooling())
		{
			return;
		}

		if (Process_AutoSkill(owner))
		{
			return;
		}

		if (Process_NormalAttack(owner))
		{
			return;
		}	
	}

	public override void Exit(Actor owner)
	{

	}
 
	private bool Process_SkillCast(Actor owner)
	{
		if (null != owner.hpBarUI && owner.hpBarUI.casting.isActiveCastingBar)
		{
			owner.ChangeState(ActorFSM_SkillCast.Instance);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns true only when it switched to Move. Finding a target or dropping an unattackable one
	/// returns false, so the rest of Execute still runs this frame.
	/// </summary>
	public bool Process_FindTarget(Actor owner)
	{
		// A reviving target is released so that a new one is searched for below.
		if (null != owner.actionTarget && owner.actionTarget.curState == ActorStateType.Revive)
		{
			owner.actionTarget = null;
		}

		if (null == owner.actionTarget)
		{
			Actor findWeekElementEnemy = owner.actorAttack.FindAttackTarget();
			if (null != findWeekElementEnemy)
			{
				owner.actionTarget = findWeekElementEnemy;
			}
			else
			{
				Actor findNearEnemy = owner.FindNearEnemy();
				if (null != findNearEnemy)
				{
                    // An immobile actor whose only enemy is out of reach gets no target and stays
                    // idle.
                    if (!owner.IsDontMoveState())
					{
						owner.ChangeState(ActorFSM_Move.Instance);
						return true;
					}
				}
			}
		}
		else
		{
			if(!owner.IsAttackerbleTarget(owner.actionTarget))
				owner.actionTarget = null;
		}


        return false;
	}

	public bool Process_AutoSkill(Actor owner)
	{
		if (owner.curState != ActorStateType.ActiveSkill &&
			owner.curState != ActorStateType.SpecialSkill &&
			owner.actorSkill.CanuseAutoSkill())
		{
			owner.ChangeState(ActorFSM_AutoSkill.Instance);
			return true;
		}

		return false;
	}

	public bool Process_NormalAttack(Actor owner)
	{
		// A normal attack needs only a target; range is checked later in ActorFSM_Attack.Enter.
		if (owner.IsDontAttackState())
		{
			return false;
		}

		if (null != owner.actionTarget)
		{
			owner.ChangeState(ActorFSM_Attack.Instance);
			return true;
		}

		return false;
	}	

	/// <summary>
	/// 궁극기: 적은 준비되면 바로, 영웅은 슬롯을 눌렀거나 자동 전투일 때 쓴다.
	/// 시전 바가 필요한 적은 시전 상태로, 나머지는 궁극기 상태로 간다.
	/// </summary>
	public bool Process_ActiveSkill(Actor owner)
	{
		if (false == owner.actorSkill.CanuseActiveSkill())
		{
			return false;
		}

		bool isUse = false;
		// PopReservedActiveSkill is reached only for player actors and consumes the reservation.
		// Auto battle is checked only when no reservation was pending.
		if (false == owner.isPlayerType)
		{
			isUse = true;
		}
		else if (owner.actorSkill.PopReservedActiveSkill())
		{
			isUse = true;
		}
		else
		{
			BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
			isUse = (null != handle && handle.battleControl.isAutoBattle);
		}

		if (false == isUse)
		{
			return false;
		}

		if (Helper_Actor.IsNeedActiveSkillCastingBar(owner))
		{
			owner.ChangeState(ActorFSM_SkillCast.Instance);
		}
		else
		{
			owner.ChangeState(ActorFSM_ActiveSkill.Instance);
		}
		return true;
	}
}
