/*
 * Animator state script for the accessory promotion animation. Each update frame raises
 * eventPromoteAccessoryUpdate with true, and leaving the state raises eventPromoteAccessoryExit
 * with true. Both events are static, so a subscriber hears them from every instance of this state.
 */
using System;
using UnityEngine;

public class AccPromotionBehaviour : StateMachineBehaviour
{
    public static event Action<bool> eventPromoteAccessoryExit;
    public static event Action<bool> eventPromoteAccessoryUpdate;
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (null != eventPromoteAccessoryUpdate)
        {
            eventPromoteAccessoryUpdate(true);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
        if (null != eventPromoteAccessoryExit)
        {
            eventPromoteAccessoryExit(true);
        }
        
    }

}
