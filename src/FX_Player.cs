/*
 * Turns effect objects from an inspector-assigned list on and off by index. Start deactivates
 * every non-null entry so effects begin hidden. ShowFX activates one entry, restarts its Animation
 * and clears its ParticleSystem, and HideFX deactivates it again. Both methods use the same guard
 * checks and log errors only in debug builds.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FX_Player : MonoBehaviour 
{
	public List<GameObject> FX_List;

	void Start() 
	{
		if (FX_List != null)
		{
			// Count is read once before the loop, and a null slot gets a debug-build error but
			// does not stop the loop.
			for(int Count = FX_List.Count, Index = 0; Index < Count; ++Index)
			{
				if (FX_List[Index] != null)
				{
					FX_List[Index].SetActive(false);
					continue;
				}
				if (Debug.isDebugBuild)
					Debug.LogError("FX_Player element null... "+gameObject.name+".FX_List["+Index+"]");
			}
		}
	}

	public void ShowFX(int index)
	{
		if (FX_List == null)
		{
			if (Debug.isDebugBuild)
				Debug.LogError(string.Format("{0} : FX_List is null.",gameObject.name));
			return;
		}

		if (FX_List.Count <= index)
		{
			if (Debug.isDebugBuild)
				Debug.LogError(string.Format("{0} : FX_List is out of index :{1}.",gameObject.name,index));
			return;
		}

		GameObject target = FX_List[index];

		if (null == target)
		{
			if (Debug.isDebugBuild)
				Debug.LogError(string.Format("{0} : FX_List GameObject is null.",gameObject.name));
			return;
		}

		target.SetActive(true);

		if (target.GetComponent<Animation>())
		{
			// Stopping before Play restarts the clip from its beginning even if it is still
			// playing.
			target.GetComponent<Animation>().Stop();
			target.GetComponent<Animation>().Play();
		}

		if (target.GetComponent<ParticleSystem>())
		{
			// Clearing removes particles left over from an earlier showing.
			target.GetComponent<ParticleSystem>().Clear();
		}
	}

	public void HideFX(int index)
	{
		if (FX_List == null)
		{
			if (Debug.isDebugBuild)
				Debug.LogError(string.Format("{0} : FX_List is null.",gameObject.name));
			return;
		}

		if (FX_List.Count <= index)
		{
			if (Debug.isDebugBuild)
				Debug.LogError(string.Format("{0} : FX_List is out of index :{1}.",gameObject.name,index));
			return;
		}

		GameObject target = FX_List[index];
		
		if (null == target)
		{
			if (Debug.isDebugBuild)
				Debug.LogError(string.Format("{0} : FX_List GameObject is null.",gameObject.name));
			return;
		}
		
		target.SetActive(false);
	}

}
