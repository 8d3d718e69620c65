/*
 * Animator state behaviour with no members of its own, so it adds nothing to its states.
 */
using UnityEngine;

public class PromoteMechineMono : StateMachineBehaviour
{
    
}
