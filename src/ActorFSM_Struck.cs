/*
 * A shared state that marks the actor as Struck, plays the struck clip and returns the actor to
 * idle when the clip is almost over.
 */
using UnityEngine;

public class ActorFSM_Struck : FSMState<Actor>
{
    static readonly ActorFSM_Struck instance;
    ActorFSM_Struck()
    { }
    static ActorFSM_Struck()
    {
        instance = new ActorFSM_Struck();
    }

    public static ActorFSM_Struck Instance
    { get { return instance; } }


    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Struck;
        owner.actorAnimation.PlayAnimation(ANIM_STATE.STRUCK);
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        if (owner.actorAnimation.IsAlmostEnd())
        {
            owner.ChangeState(ActorFSM_Idle.Instance);
        }
    }

    public override void Exit(Actor owner)
    {        
    }
}
