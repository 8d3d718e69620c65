/*
 * Holds a map ID and a window type as public fields and has no methods.
 */
using UnityEngine;

public class UIControl_BattleContentWindow : MonoBehaviour
{
	public int mapID;
	public WindowType openWindowType;
}
