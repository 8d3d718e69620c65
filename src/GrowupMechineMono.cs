/*
 * Animator state behaviour whose update and move callbacks are overridden with empty bodies.
 */
using UnityEngine;

public class GrowupMechineMono : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
