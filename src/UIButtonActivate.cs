using UnityEngine;

/// <summary>
/// Simple script that shows or hides an object when the button is clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Object that will be activated or deactivated.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// Whether the target will be set to active or inactive.
	/// </summary>

	public bool state = true;

	void OnClick ()
	{
		// Every click applies the same state, so repeated clicks do not toggle; without a target
		// nothing happens.
		if (target != null) NGUITools.SetActive(target, state);
	}
}
