/*
 * When the animator leaves this state, it reports that the enchant animation ended without
 * success.
 */
using UnityEngine;
using GDS_ClientDefine;

public class EnhanceFailMechine : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        RuneDataMgr.SendEvent_EndEnchantAni(false);
    }
}
