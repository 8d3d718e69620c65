/*
 * When the animator leaves this state, it invokes the static OnStateExplorationStart action with
 * true, if a listener is attached.
 */
using UnityEngine;

public class ExplorationStart : StateMachineBehaviour {

	public static System.Action<bool> OnStateExplorationStart;

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{

		if(OnStateExplorationStart != null)
		{
			OnStateExplorationStart(true);
		}

	}


}
