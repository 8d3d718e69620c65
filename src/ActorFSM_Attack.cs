/*
 * Plays one normal attack against owner.actionTarget. Enter resets the attack cooldown, counts the
 * attack and adds energy before checking range, so these run even when the target is out of range
 * and the actor drops straight back to Idle. Execute drives the hit each frame and returns to Idle
 * when the animation is almost done or the target is invalid. Exit clears the target and resets
 * the global cooldown.
 */
using UnityEngine;

public sealed class ActorFSM_Attack : FSMState<Actor>
{
    private ActorFSM_Attack() { }
	private static readonly ActorFSM_Attack instance = new ActorFSM_Attack();

	public static ActorFSM_Attack Instance
	{
		get { return instance; }
	}

    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Attack;

        owner.actorAttack.ResetAttackCooltime();

		owner.actorSkill.IncreaseNormalAttackCount();
		owner.actorStatus.IncreaseEnergy(GameCalculation.GetEnergyRegen_NormalAttack(owner));

        if (owner.actorAttack.CheckAttackRange(owner.actionTarget))
        {
		    float aniSpeed = owner.actorAttack.GetAttackAniSpeed();
            owner.actorAnimation.PlayAnimation(ANIM_STATE.ATTACK, aniSpeed, 0);
        }
        else 
        {
		    if(owner.curState == ActorStateType.Attack)
		    {
			    owner.actionTarget = null;
			    owner.ChangeState(ActorFSM_Idle.Instance);
		    }
        }
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        if (null != owner.actionTarget && owner.actionTarget.IsValidActor())
        {
            Helper_FSMSkill.Execute_NormalAttack(owner);

            // animation 끝나면
            if (owner.actorAnimation.IsAlmostEnd())
            {
                owner.ChangeState(ActorFSM_Idle.Instance);
            }
        }
		else
		{
			owner.ChangeState(ActorFSM_Idle.Instance);
		}

    }

    public override void Exit(Actor owner)
    {
		owner.actionTarget = null;
		owner.ResetGlobalCooltime();
    }
}
