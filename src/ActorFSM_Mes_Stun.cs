/*
 * Plays the stun animation while any of the four stun conditions (plain, pull, push and
 * CC_Stun_Loc_Mov) is present, and returns to ActorFSM_Mes once none remains.
 */
using UnityEngine;

public class ActorFSM_Mes_Stun : FSMState<Actor>
{
	private ActorFSM_Mes_Stun()
    {
    }

    private static readonly ActorFSM_Mes_Stun instance = new ActorFSM_Mes_Stun();

    public static ActorFSM_Mes_Stun Instance
    {
        get { return instance; }
    }

    public override void Enter(Actor owner)
    {
		if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun) ||
			owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun_Pull) ||
			owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun_Push) ||
			owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun_Loc_Mov))
		{
			owner.curState = ActorStateType.Mesmerization;
			owner.actorAnimation.PlayAnimation(ANIM_STATE.STUN, 1.0f);
		}
		else
		{
			owner.ChangeState(ActorFSM_Mes.Instance);
		}
    }

    public override void Execute(Actor owner, float _delta_time)
    {
		// The actor stays stunned while at least one kind remains. Example: if a push stun ends
		// while a plain stun continues, the actor keeps this state without replaying the
		// animation.
		if (!owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun) &&
			!owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun_Pull) &&
			!owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun_Push) &&
			!owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun_Loc_Mov))

		{
			owner.ChangeState(ActorFSM_Mes.Instance);
		}
    }

    public override void Exit(Actor owner)
    {
    }
}
