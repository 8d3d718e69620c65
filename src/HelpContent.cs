/*
 * One help topic made of several pages. InitContent first clears the help window's content groups.
 * Then, when a HelpPage is linked, it shows this topic, hides every page but the first and hands
 * the pages to HelpPage for paging.
 */
using UnityEngine;

public class HelpContent : MonoBehaviour 
{
	public GameObject[] conentObject;

	public void InitContent()
	{
		if(_HelpWindow != null)
			_HelpWindow.ClearContentGroups();

		if(_HelpPage != null)
		{
			gameObject.SetActive(true);
			ClearContent();
			_HelpPage.InitLastPage(conentObject.Length, conentObject);

		}
	}
	
	public void ClearActive()
	{
		gameObject.SetActive(false);
	}
	
	void ClearContent()
	{
		if(conentObject != null)
		{
			int arrayCount = conentObject.Length;
			for(int i=0; i<arrayCount; ++i)
			{
				conentObject[i].SetActive(false);
			}
			
			conentObject[0].SetActive(true);		
		}
	}

	public HelpPage _HelpPage;
	public HelpWindow _HelpWindow;
	
}
