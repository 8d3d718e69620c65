using UnityEngine;

/// <summary>
/// Points at one help topic by parent type and child index.
/// </summary>
public class HelpLink : MonoBehaviour {

	public eParentHelpType ParentIndex;
	public int ChildIndex;

	/// <summary>
	/// Opens the help window on this topic.
	/// </summary>
	public void OnClick_HelpLink()
	{
		HelpWindow.ParentIndex = (int)ParentIndex;
		HelpWindow.ChildIndex = ChildIndex;
		UIMgr.OpenWindow(WindowType.help);
	}
}
