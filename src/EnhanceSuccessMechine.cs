/*
 * When the animator leaves this state, it reports that the enchant animation ended with success.
 */
using UnityEngine;
using GDS_ClientDefine;

public class EnhanceSuccessMechine : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        RuneDataMgr.SendEvent_EndEnchantAni(true);
    }
}
