/*
 * Shows one listed object at a time: OnActivePrefab activates the given index, hides the rest, and
 * ignores indices out of range.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabList : MonoBehaviour
{
	public List<GameObject> prefabList;

	public int count { get { return prefabList.Count; } }

	public void OnActivePrefab(int _index)
	{
		if(0 <= _index && _index < prefabList.Count)
		{
			for(int i = 0, count = prefabList.Count; i < count; ++i)
			{
				prefabList[i].SetActive(_index == i);
			}
		}
	}
}
