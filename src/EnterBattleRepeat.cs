/*
 * Holds an animator, a lock object and an active flag for a repeat control.
 */
using UnityEngine;

public class EnterBattleRepeat : MonoBehaviour
{
    public Animator animator;
    public GameObject lockObject;

    bool _is_Active = false;
}
