/*
 * Two shared FSM states bring an actor onto the field and then hand it to idle. ActorFSM_Spawn
 * plays a spawn clip where the actor stands. ActorFSM_Spawn_EnterBattle places the actor behind
 * its start slot and runs it forward. Both mark the actor's state as Event, and both fall back to
 * idle at once when they cannot run.
 */
using UnityEngine;

public sealed class ActorFSM_Spawn : FSMState<Actor>
{
    static readonly ActorFSM_Spawn instance;
    ActorFSM_Spawn()
    { }
    static ActorFSM_Spawn()
    {
        instance = new ActorFSM_Spawn();
    }

    public static ActorFSM_Spawn Instance
    { get { return instance; } }
    
    /// <summary>
    /// Plays the spawn clip when the actor has one; otherwise the actor is idle at once.
    /// </summary>
    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Event;

        if (IsValidSpawnAnimation(owner))
            owner.actorAnimation.PlayAnimation(ANIM_STATE.SPAWN, 1.0f);
        else
            owner.ChangeState(ActorFSM_Idle.Instance);
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        if (owner.actorAnimation.IsAlmostEnd())
            owner.ChangeState(ActorFSM_Idle.Instance);
    }
    
    public override void Exit(Actor owner)
    { }

    /// <summary>
    /// An actor with no SPAWN clip never shows one; a boss shows it only when the special boss
    /// sequence option is on.
    /// </summary>
    bool IsValidSpawnAnimation(Actor owner)
    {
        if (owner.actorAnimation.IsExistAnimation(ANIM_STATE.SPAWN))
        {
            if (owner.isBossActor)
            {
                if (DataStorage.Option_Game.isSpecialBossSequence)
                    return true;
            }
            else {
                return true;
            }
        }
        return false;
    }
}
public sealed class ActorFSM_Spawn_EnterBattle : FSMState<Actor>
{
    static readonly ActorFSM_Spawn_EnterBattle instance;
    ActorFSM_Spawn_EnterBattle()
    { }
    static ActorFSM_Spawn_EnterBattle()
    {
        instance = new ActorFSM_Spawn_EnterBattle();
    }

    public static ActorFSM_Spawn_EnterBattle Instance
    { get { return instance; } }


    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Event;

        // Actors that may not move, and fields with no current battlefield, go straight to idle.
        if (!owner.IsDontMoveState() && InitMovement(owner))
        {
            owner.actorAnimation.PlayAnimation(ANIM_STATE.RUN, owner.actorMove.GetMoveAniSpeed());
        }
        else
        {
            owner.ChangeState(ActorFSM_Idle.Instance);
        }
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        // Idle follows once actorMove stops reporting that it is moving.
        if (owner.actorMove.isMoving)
            return;

        owner.ChangeState(ActorFSM_Idle.Instance);
    }

    public override void Exit(Actor owner)
    { }

    /// <summary>
    /// Places the actor behind its start slot. For example, with absoluteForwardDir (1,0,0) and the
    /// slot at x=0, the point 10 units back is x=-10, which is clamped to the field; the actor then
    /// starts 2.8 further back at x=-12.8 and moves to the slot.
    /// </summary>
    bool InitMovement(Actor owner)
    {   
        BattleField battleField = owner.battleStage.curBattleField;
        if (null != battleField)
        {            
            Vector3 moveDir = owner.absoluteForwardDir * -1.0f;
            Vector3 goalPos = battleField.GetStartPosition(owner.actorType, owner.startPosIndex);
            Vector3 curPos = goalPos + moveDir * 10.0f;
            curPos = battleField.GetClampPosition(curPos);
            owner.actorTransform.position = curPos + moveDir * 2.8f;
            owner.actorMove.SetMove_Goal(goalPos);
            return true;
        }
        return false;
    }
}
