using UnityEngine;

/// <summary>
/// Points at one help topic by parent type and child index.
/// </summary>
public class HelpLink : MonoBehaviour {

	public eParentHelpType ParentIndex;
	public int ChildIndex;
}
