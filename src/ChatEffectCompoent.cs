/*
 * Hides every listed GameObject while a sub window opens and shows them again when one closes,
 * listening to UIMgr only while enabled. Null entries in ObActiveList are skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChatEffectCompoent : MonoBehaviour
{
	public List<GameObject> ObActiveList;

	public void OnEnable()
	{
		UIMgr.eventOpenSubWindow += OnOpenSubWindow;
		UIMgr.eventClosedSubWindow += OnCloseSubWindow;
	}

	public void OnDisable()
	{
		UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
	}
	

	void OnDestroy()
	{
		// Removing a handler that is not subscribed does nothing, so repeating OnDisable's removal
		// here is harmless.
		UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
	}


	void OnOpenSubWindow(SubWindowType _subWindowType)
	{
		SetActive(false);
	}


	void OnCloseSubWindow(SubWindowType _subWindowType)
	{
		SetActive(true);
	}


	void SetActive(bool _active)
	{
		if (null == ObActiveList)
		{
			return;
		}
		int count = ObActiveList.Count;
		for(int i = 0; i < count ; i++)
		{
			if(null == ObActiveList[i])
			{
				continue;
			}
			ObActiveList[i].SetActive(_active);
		}
	}
}
