/*
 * An animator state behaviour with no overrides, so it adds no callbacks to a state.
 */
using UnityEngine;

public class EndlessTowerMachineBhavior : StateMachineBehaviour {	
	
}
