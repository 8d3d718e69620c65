/*
 * Holds an Animator reference for a battle button and has no behavior.
 */
using UnityEngine;

public class BattleSacleButton : MonoBehaviour
{
    public Animator anim;

    private void Awake()
    {
    }
}
