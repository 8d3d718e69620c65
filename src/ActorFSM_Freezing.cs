using UnityEngine;

/// <summary>
/// Holds a frozen actor with its animation paused for as long as a CC_Freezing condition remains.
/// When the condition is gone, control returns to ActorFSM_Mes, which picks the next crowd-control
/// state or Idle.
/// </summary>
public class ActorFSM_Freezing : FSMState<Actor>
{
	private ActorFSM_Freezing()
    {
    }

    private static readonly ActorFSM_Freezing instance = new ActorFSM_Freezing();

    public static ActorFSM_Freezing Instance
    {
        get { return instance; }
    }

    public override void Enter(Actor owner)
    {
		if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Freezing))
		{
			owner.curState = ActorStateType.Mesmerization;
			owner.actorAnimation.pause_for_stone = true;
		}
		else
		{
			owner.ChangeState(ActorFSM_Mes.Instance);
		}
    }

    public override void Execute(Actor owner, float _delta_time)
    {
		if (!owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Freezing))
		{
			owner.ChangeState(ActorFSM_Mes.Instance);
		}
    }

    public override void Exit(Actor owner)
    {
		// This runs on every exit, so the pause never outlives this state.
		owner.actorAnimation.pause_for_stone = false;
    }
}
