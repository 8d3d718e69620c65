/*
 * Dispatches crowd-control states. Enter marks the actor PreMesmrization and, if any mes condition
 * is present, hands over to the state for the first matching condition; otherwise it goes to Idle.
 * Each specific state returns here when its condition ends, so the next remaining condition is
 * picked up or the actor goes idle.
 */
using UnityEngine;

// 메짐 상태 검증
public class ActorFSM_Mes : FSMState<Actor>
{
    private ActorFSM_Mes() { }

	private static readonly ActorFSM_Mes instance = new ActorFSM_Mes();


	public static ActorFSM_Mes Instance
	{
		get { return instance; }
	}


    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.PreMesmrization;
		if (owner.actorAffect.HasMesCondition())
		{
			if (false == ApplyMesState(owner))
			{
				if (Debug.isDebugBuild)
				{
					Debug.LogError("ActorFSM_Mes::Enter() not found ActorFSM_Mes_  instance");
				}
			}
		}
		else
		{
			owner.ChangeState(ActorFSM_Idle.Instance);
		}
    }

    public override void Execute(Actor owner, float _delta_time)
    {
		if (!owner.actorAffect.HasMesCondition())
		{
			owner.ChangeState(ActorFSM_Idle.Instance);
		}
    }

    public override void Exit(Actor owner)
    {
    }

    /// <summary>
    /// Checks conditions in a fixed priority: stone, airborne, any of the four stun kinds, sleep,
    /// polymorph, then freezing. Example: an actor that is both stunned and asleep goes to Stun
    /// first, and to Sleep only after the stun ends. It returns false when the mes condition is
    /// none of these; the actor then stays in PreMesmrization until Execute sees no condition.
    /// </summary>
    private bool ApplyMesState(Actor owner)
    {
		if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stone))
        {
			owner.ChangeState(ActorFSM_Mes_Stone.Instance); 
            return true;
        }
		else if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Airborne))
		{
			owner.ChangeState(ActorFSM_Mes_Airborn.Instance); 
			return true;
		}
		else if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun) ||
				 owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun_Pull) ||
				 owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun_Push) ||
				 owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stun_Loc_Mov))
		{
			owner.ChangeState(ActorFSM_Mes_Stun.Instance); 
			return true;
		}
		else if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Sleep))
		{
			owner.ChangeState(ActorFSM_Mes_Sleep.Instance); 
			return true;
		}
		else if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Polymorph))
		{
			owner.ChangeState(ActorFSM_Mes_Polymorph.Instance); 
			return true;
		}
		else if (owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Freezing))
		{
			owner.ChangeState(ActorFSM_Freezing.Instance);
			return true;
		}
        
		return false;
    }
}
