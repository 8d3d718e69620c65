/*
 * Plays the victory animation once as an event and returns the actor to Idle when it is almost
 * finished. Exit needs no cleanup.
 */
using UnityEngine;

// 승리 자랑 포즈
public class ActorFSM_BoastPose : FSMState<Actor>
{
    private ActorFSM_BoastPose()
    {
    }

    private static readonly ActorFSM_BoastPose instance = new ActorFSM_BoastPose();

    public static ActorFSM_BoastPose Instance
    {
        get { return instance; }
    }

    public override void Enter(Actor owner)
    {
        // This shares the Event state type with the appearance and back-out events.
        owner.curState = ActorStateType.Event;

        owner.actorAnimation.PlayAnimation(ANIM_STATE.VICTORY, 1.0f);
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        // 이번엔 loop 아니다.
        // animation 끝나면, 다시  idle로 돌아간다.
        if (owner.actorAnimation.IsAlmostEnd())
        {
            owner.ChangeState(ActorFSM_Idle.Instance);
        }
    }

    public override void Exit(Actor owner)
    {
    }
}
