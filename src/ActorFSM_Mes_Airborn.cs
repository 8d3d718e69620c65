/*
 * Plays the stun animation while a CC_Airborne condition lasts. The actor returns to ActorFSM_Mes
 * when the condition ends, or at once if it was already gone on entry, so the dispatcher picks the
 * next condition or Idle. Mesmerization is set only when the condition is present.
 */
using UnityEngine;

public class ActorFSM_Mes_Airborn : FSMState<Actor>
{
	private ActorFSM_Mes_Airborn()
    {
    }

    private static readonly ActorFSM_Mes_Airborn instance = new ActorFSM_Mes_Airborn();

    public static ActorFSM_Mes_Airborn Instance
    {
        get { return instance; }
    }

    public override void Enter(Actor owner)
    {
		if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Airborne))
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
		if (!owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Airborne))
		{
			owner.ChangeState(ActorFSM_Mes.Instance);
		}
    }

    public override void Exit(Actor owner)
    {
    }
}
