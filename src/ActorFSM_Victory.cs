/*
 * A shared end-of-battle state: the actor turns toward the main camera, plays its victory clip,
 * then switches to the normal idle clip and stays in this state.
 */
using UnityEngine;

public class ActorFSM_Victory : FSMState<Actor>
{
    static readonly ActorFSM_Victory instance;
    ActorFSM_Victory()
    { }
    static ActorFSM_Victory()
    {
        instance = new ActorFSM_Victory();
    }

    public static ActorFSM_Victory Instance
    { get { return instance; } }


    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Victory;
        owner.actorAnimation.PlayAnimation(ANIM_STATE.VICTORY);
        owner.forwardDir = Camera.main.transform.position - owner.actorTransform.position;
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        // The check on the current clip makes the switch to NORMAL_IDLE happen only once.
        if (owner.actorAnimation.GetCurAnimState() == ANIM_STATE.VICTORY)
        {
            if (owner.actorAnimation.IsAlmostEnd())
            {
                owner.actorAnimation.PlayAnimation(ANIM_STATE.NORMAL_IDLE);
            }
        }        
    }

    public override void Exit(Actor owner)
    {
    }
}
