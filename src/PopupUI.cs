/*
 * Holds a reference to a system message component for the popup.
 */
using UnityEngine;

public class PopupUI : MonoBehaviour {

	public SystemMessage systemMsg;
}
