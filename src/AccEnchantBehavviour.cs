/*
 * Animator state script for the accessory enchant animation. While the state runs, it raises
 * eventPromoteAccessoryUpdate with true every frame. On leaving, it raises the event with false
 * and then reports the end of the enchant animation to AccessoryDataMgr.
 */
using System;
using UnityEngine;

public class AccEnchantBehavviour : StateMachineBehaviour
{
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
        if (null != eventPromoteAccessoryUpdate)
        {
            eventPromoteAccessoryUpdate(false);
        }
        AccessoryDataMgr.SendEvent_EndEnchantAni(true);
    }

}
