/*
 * Unity component that holds a BattlePauseButton reference, with no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleCancelButton : MonoBehaviour
{

    public BattlePauseButton pauseBtn;

}
