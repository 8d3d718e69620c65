/*
 * Close hides the GameObject this component is attached to.
 */
using UnityEngine;

public class UIControl_BattleResultWindow : MonoBehaviour {

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
