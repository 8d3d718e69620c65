/*
 * Moves an actor backwards, against its absolute forward direction, as an event. It returns to
 * Idle once movement stops, or at once if the actor cannot move or there is no current
 * battlefield.
 */
using UnityEngine;

// 전진후 후퇴 (이벤트 연출)
public sealed class ActorFSM_BackOut : FSMState<Actor>
{
    private ActorFSM_BackOut() { }

	private static readonly ActorFSM_BackOut instance = new ActorFSM_BackOut();


	public static ActorFSM_BackOut Instance
	{
		get { return instance; }
	}

    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Event;

		if (owner.IsDontMoveState() || false == InitMovement(owner))
		{
            owner.ChangeState(ActorFSM_Idle.Instance); 
		}
		else
		{
			owner.actorAnimation.PlayAnimation(ANIM_STATE.RUN, owner.actorMove.GetMoveAniSpeed());
		}
    }

    public override void Execute(Actor owner, float _delta_time)
    {
		if (owner.actorMove.isMoving)
        {
            return;
        }

        owner.ChangeState(ActorFSM_Idle.Instance); 
    }

    public override void Exit(Actor owner)
    {
    }

    private bool InitMovement(Actor owner)
	{
		BattleField cur_battlefield = owner.battleStage.curBattleField;
		if (null != cur_battlefield)
		{
			Vector3 direction = owner.absoluteForwardDir * -1.0f;

            Vector3 goalPos = owner.actorTransform.position;
            goalPos += direction * 10.0f;
            // Example: an actor facing +x at x=0 first aims for x=-10, clamped to the battlefield,
            // and then 2.8 further back. The final goal can therefore lie beyond the clamped edge.
            goalPos = cur_battlefield.GetClampPosition(goalPos);

			// 이쪽으로 전진
			goalPos += direction * 2.8f;


			owner.actorMove.SetMove_Goal(goalPos,false);
			return true;
		}
		
		return false;
	}
}
