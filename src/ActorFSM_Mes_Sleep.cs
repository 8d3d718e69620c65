/*
 * Shows the stun animation while a CC_Sleep condition lasts. When the condition ends, or was
 * already gone on entry, control returns to ActorFSM_Mes, which picks the next remaining condition
 * or Idle.
 */
using UnityEngine;

public class ActorFSM_Mes_Sleep : FSMState<Actor>
{
	private ActorFSM_Mes_Sleep()
    {
    }

    private static readonly ActorFSM_Mes_Sleep instance = new ActorFSM_Mes_Sleep();

    public static ActorFSM_Mes_Sleep Instance
    {
        get { return instance; }
    }

    public override void Enter(Actor owner)
    {
		if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Sleep))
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
		if (!owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Sleep))
		{
			owner.ChangeState(ActorFSM_Mes.Instance);
		}
    }

    public override void Exit(Actor owner)
    {
    }
}
