/*
 * A set of help topics. SetOnContent hides every topic, then opens the one at the index.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpContentGroup : MonoBehaviour 
{
	public List<HelpContent> HelpContentLists;

	public void SetOnContent(int index)
	{
		ClearSetActiveContent();
		
		// An index past the end leaves every topic hidden.
		if(HelpContentLists.Count > index)
		{
			HelpContentLists[index].InitContent();
		}
	}

	public void ClearSetActiveContent()
	{
		int helpContentsCount = HelpContentLists.Count;
		for(int i=0; i<helpContentsCount; i++)
		{
			HelpContentLists[i].ClearActive();
		}
	}
}
