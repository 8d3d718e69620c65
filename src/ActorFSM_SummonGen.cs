/*
 * Brings a summoned actor onto the field as a shared FSM state. A summon that may move is placed
 * and run toward a goal, then handed to ActorFSM_Move. A summon that may not move plays its spawn
 * clip and goes to idle.
 */
using UnityEngine;

public sealed class ActorFSM_SummonGen : FSMState<Actor>
{
    static readonly ActorFSM_SummonGen instance;
    ActorFSM_SummonGen()
    { }
    static ActorFSM_SummonGen()
    {
        instance = new ActorFSM_SummonGen();
    }

    public static ActorFSM_SummonGen Instance
    { get { return instance; } }


    /// <summary>
    /// A summon that may move walks in from behind its slot; one that may not plays its spawn in
    /// place.
    /// </summary>
    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Event;

        if (!owner.IsDontMoveState() && InitMovement(owner))
            owner.actorAnimation.PlayAnimation(ANIM_STATE.RUN, owner.actorMove.GetMoveAniSpeed());
        else
            owner.actorAnimation.PlayAnimation(ANIM_STATE.SPAWN, 1.0f);
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        // IsDontMoveState is checked again on every frame, not only on entry.
        if (owner.IsDontMoveState())
        {
            if (owner.actorAnimation.IsAlmostEnd())
            {
                owner.ChangeState(ActorFSM_Idle.Instance);
            }
        }
        else
        {
            // A moving summon goes on to ActorFSM_Move, not to idle, once it stops.
            if (!owner.actorMove.isMoving)
            {
                owner.ChangeState(ActorFSM_Move.Instance);
            }
        }
    }

    public override void Exit(Actor owner)
    {
    }

    bool InitMovement(Actor owner)
    {        
        BattleField battleField = owner.battleStage.curBattleField;
        if (null != battleField)
        {
            Vector3 moveDir = owner.absoluteForwardDir * -1.0f;
            Vector3 goalPos = battleField.GetStartPosition(owner.actorType, owner.startPosIndex);
            float specialDistance = owner.battleStage.GetSpecialSpawnDistance(owner.actorType);
            // A nonzero special distance replaces the x of the start slot; for example, slot
            // (3,0,1) with distance 6 gives (6,0,1) before clamping. The summon is placed there
            // and given that same spot as its goal.
            if (specialDistance != 0)
            {
                Vector3 curPos = goalPos;
                curPos.x = specialDistance;
                curPos = battleField.GetClampPosition(curPos, 2.8f);
                owner.actorTransform.position = curPos;
                owner.actorMove.SetMove_Goal(curPos, true);
            }
            else
            {
                // Here the goal is the clamped point 10 units behind the slot, not the slot
                // itself: with forward (1,0,0) and the slot at x=0, the summon starts at x=-12.8
                // and runs to x=-10.
                goalPos += moveDir * 10.0f;
                goalPos = battleField.GetClampPosition(goalPos);
                owner.actorTransform.position = goalPos + moveDir * 2.8f;
                owner.actorMove.SetMove_Goal(goalPos);
            }            
            return true;
        }
        return false;
    }
}
