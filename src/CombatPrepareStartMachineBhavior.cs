/*
 * Animator state behaviour with only an empty constructor; it adds no callbacks.
 */
using UnityEngine;

public class CombatPrepareStartMachineBhavior : StateMachineBehaviour
{
	
	public CombatPrepareStartMachineBhavior()
	{
		
	}
	
}
