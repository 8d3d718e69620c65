/*
 * Pauses the actor's animation through pause_for_stone while a CC_Stone condition lasts, and
 * returns to ActorFSM_Mes when it ends or is missing on entry. Exit always clears the pause so it
 * cannot outlast the state.
 */
using UnityEngine;

public class ActorFSM_Mes_Stone : FSMState<Actor>
{
	private ActorFSM_Mes_Stone()
    {
    }

    private static readonly ActorFSM_Mes_Stone instance = new ActorFSM_Mes_Stone();

    public static ActorFSM_Mes_Stone Instance
    {
        get { return instance; }
    }

    public override void Enter(Actor owner)
    {
		if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stone))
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
		if (!owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stone))
		{
			owner.ChangeState(ActorFSM_Mes.Instance);
		}
    }

    public override void Exit(Actor owner)
    {
		owner.actorAnimation.pause_for_stone = false;
    }
}
