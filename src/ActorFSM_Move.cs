/*
 * Runs an actor toward a position chosen near its nearest enemy. If no position is found, it takes
 * that enemy as its target and returns to Idle at once. Execute returns to Idle when movement
 * stops, and Exit always stops the movement, so an interrupted move does not continue.
 */
using UnityEngine;

public sealed class ActorFSM_Move : FSMState<Actor>
{
    private ActorFSM_Move() { }

	private static readonly ActorFSM_Move instance = new ActorFSM_Move();


	public static ActorFSM_Move Instance
	{
		get { return instance; }
	}



    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Moving;

		owner.actorAnimation.PlayAnimation(ANIM_STATE.RUN, owner.actorMove.GetMoveAniSpeed());

        Actor nearEmpty = owner.FindNearEnemy();
        Vector3 movePos;
        if (owner.actorMove.FindMovePos(nearEmpty, out movePos))
        {
            owner.actorMove.SetMove_Goal(movePos, true);
			Helper_Skill.FindCastingEnemy(owner);
        }
        else
        {
            owner.actionTarget = nearEmpty;
            owner.ChangeState(ActorFSM_Idle.Instance);        
        }
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        if (!owner.actorMove.isMoving)
        {
            owner.ChangeState(ActorFSM_Idle.Instance);        
        }
    }

    public override void Exit(Actor owner)
    {
        owner.actorMove.Stop();
    }
}
