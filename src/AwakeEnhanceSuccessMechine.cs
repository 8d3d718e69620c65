/*
 * When the animator leaves this state, reports to ActorDataMgr that the awake enchant animation
 * has ended, with true.
 */
using UnityEngine;

public class AwakeEnhanceSuccessMechine : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		ActorDataMgr.SendEvent_EndAwakeEnchantAni(true);
	}
}
