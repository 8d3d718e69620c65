/*
 * Plays the struck animation once while paused. When the animation is almost over, it moves to
 * ActorFSM_PauseIdle, which waits for the pause to end.
 */
using UnityEngine;

// 일시정지 상태(강제 타격)
// Pause 상태 값에는 영향속 100%
public class ActorFSM_PauseStruck : FSMState<Actor>
{
    private ActorFSM_PauseStruck() { }

	private static readonly ActorFSM_PauseStruck instance = new ActorFSM_PauseStruck();


	public static ActorFSM_PauseStruck Instance
	{
		get { return instance; }
	}


    public override void Enter(Actor owner)
    {
		owner.curState = ActorStateType.PauseStruck;
		owner.actorAnimation.PlayAnimation(ANIM_STATE.STRUCK, 1.0f);
    }

    public override void Execute(Actor owner, float _delta_time)
    {
		if (owner.actorAnimation.IsAlmostEnd())
		{
			owner.ChangeState(ActorFSM_PauseIdle.Instance);
		}
    }

    public override void Exit(Actor owner)
    {

    }
}
