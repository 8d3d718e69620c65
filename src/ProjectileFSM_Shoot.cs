/*
 * A single shared FSM state that marks a projectile as SHOOT and, in the same Enter call, hands it
 * to the flight state chosen by its data's eFlyType. A projectile with no data goes straight to
 * ProjectileFSM_Remove. While the projectile remains in this state, Execute only watches IsAlive
 * and switches to removal once it fails.
 */
using UnityEngine;

public class ProjectileFSM_Shoot : FSMState<ProjectileObject>
{
    #region define FSM class instance...
    private static readonly ProjectileFSM_Shoot instance = null;
    private ProjectileFSM_Shoot() {}
    
    /// <summary>
    /// The static constructor builds the one instance that every projectile shares. The state keeps
    /// no per-projectile fields, so all per-shot data lives on the owner.
    /// </summary>
    static ProjectileFSM_Shoot()
    {
        instance = new ProjectileFSM_Shoot();
    }
    
    public static ProjectileFSM_Shoot Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion
    
    public override void Enter(ProjectileObject owner)
    {
        if (null != owner && owner._data != null)
        {
            owner.curState = PROJECTILE_STATE.SHOOT;

            // A fly type not listed here leaves the projectile in this state with curState SHOOT.
            // The ten-second lifetime limit in ProjectileObject.IsAlive then ends it through
            // Execute.
            switch (owner._data.eFlyType)
            {
                case PROJECTILE_FLY_TYPE.DIRECT:
                    owner.ChangeState(ProjectileFSM_Fly_Direct.Instance);
                    break;

                case PROJECTILE_FLY_TYPE.DIRECT_PENETRATION:
                    owner.ChangeState(ProjectileFSM_Fly_Penetration.Instance);
                    break;

                case PROJECTILE_FLY_TYPE.BEZIER:
                    owner.ChangeState(ProjectileFSM_Fly_Bezier.Instance);
                    break;

                case PROJECTILE_FLY_TYPE.TOP_DOWN:
                    owner.ChangeState(ProjectileFSM_Fly_TopDown.Instance);
                    break;

                case PROJECTILE_FLY_TYPE.STEPPING_TARGET:
                    owner.ChangeState(ProjectileFSM_Fly_SteppingTarget.Instance);
                    break;
            }
        }
        else
        {
            owner.ChangeState(ProjectileFSM_Remove.Instance);
        }
    }
    
    public override void Execute(ProjectileObject owner, float _delta_time)
    {
        // IsAlive fails once lifetime passes MAX_LIFE_TIME, so a projectile cannot stay in this
        // state indefinitely.
        if (!owner.IsAlive())
        {
            owner.ChangeState(ProjectileFSM_Remove.Instance);
        }
    }
    
    public override void Exit(ProjectileObject owner)
    {
    }
}
