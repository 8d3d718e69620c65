/*
 * Keeps the actor in the idle animation, with Mesmerization as its state, while a CC_Polymorph
 * condition lasts. It returns to ActorFSM_Mes when the condition ends or is missing on entry, so
 * the next condition or Idle is chosen.
 */
using UnityEngine;

public class ActorFSM_Mes_Polymorph : FSMState<Actor>
{
	private ActorFSM_Mes_Polymorph()
    {
    }

    private static readonly ActorFSM_Mes_Polymorph instance = new ActorFSM_Mes_Polymorph();

    public static ActorFSM_Mes_Polymorph Instance
    {
        get { return instance; }
    }

    public override void Enter(Actor owner)
    {
		if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Polymorph))
		{
			owner.curState = ActorStateType.Mesmerization;
			owner.actorAnimation.PlayAnimation(ANIM_STATE.IDLE, 1.0f);
		}
		else
		{
			owner.ChangeState(ActorFSM_Mes.Instance);
		}
    }

    public override void Execute(Actor owner, float _delta_time)
    {
		if (!owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Polymorph))
		{
			owner.ChangeState(ActorFSM_Mes.Instance);
		}
    }

    public override void Exit(Actor owner)
    {
    }
}
