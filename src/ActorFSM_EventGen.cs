/*
 * Handles an actor that appears through an event. If the actor can move and is not already at its
 * start slot, it runs there; otherwise it plays a spawn animation if one exists, and if not it
 * goes straight to Idle. Execute waits for the run to stop and then switches to Move. For an
 * immobile actor, it waits for the animation to almost end and then switches to Idle.
 */
using UnityEngine;

// 등장 이펙트 (이벤트 연출)
public sealed partial class ActorFSM_EventGen : FSMState<Actor>
{
    private ActorFSM_EventGen() { }

	private static readonly ActorFSM_EventGen instance = new ActorFSM_EventGen();


	public static ActorFSM_EventGen Instance
	{
		get { return instance; }
	}

    public override void Enter(Actor owner)
    {
		owner.curState = ActorStateType.Event;

		if (!owner.IsDontMoveState() && InitMovement(owner))
		{
			owner.actorAnimation.PlayAnimation(ANIM_STATE.RUN, owner.actorMove.GetMoveAniSpeed());
		}
		else if (owner.actorAnimation.IsExistAnimation(ANIM_STATE.SPAWN))
		{
			owner.actorAnimation.PlayAnimation(ANIM_STATE.SPAWN, 1.0f);
		}
		else
		{
			owner.ChangeState(ActorFSM_Idle.Instance);
		}

    }

    public override void Execute(Actor owner, float _delta_time)
    {
		if (owner.IsDontMoveState())
		{
			if (owner.actorAnimation.IsAlmostEnd())
			{
				owner.ChangeState(ActorFSM_Idle.Instance);
				return;
			}
			else
			{
				return;
			}
		}

		if (owner.actorMove.isMoving)
        {
            return;
        }

		owner.ChangeState(ActorFSM_Move.Instance); 
    }

    public override void Exit(Actor owner)
    {
    }

    /// <summary>
    /// 이벤트로 나타난 액터는 나타난 자리에서 자기 시작 위치로 걸어 들어간다.
    /// </summary>
    bool InitMovement(Actor owner)
    {
        BattleField battleField = owner.battleStage.curBattleField;
        if (null == battleField)
            return false;

        Vector3 goalPos = battleField.GetStartPosition(owner.actorType, owner.startPosIndex);
        // Only x is compared: within 0.1 units the actor counts as already in place, whatever its
        // y and z.
        if (Mathf.Abs(goalPos.x - owner.actorTransform.position.x) < 0.1f)
            return false;

        owner.actorMove.SetMove_Goal(goalPos);
        return true;
    }
}
