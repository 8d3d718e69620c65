/*
 * Turns the child objects of one slot group on and off. InitSlot shows all of them, registering
 * hides the first entries, and unregistering shows one entry again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorSlotIndex : MonoBehaviour
{
	public List<GameObject> IndexSlot;
	
	public void InitSlot()
	{
		int Count = IndexSlot.Count;
		for (int i = 0; i < Count; i++)
		{
			IndexSlot[i].SetActive(true);
		}
	}
	
	public void SetRegisterSlotActive(int Index)
	{
		// Hides entries 0 to Index-1. An Index of 2 hides entries 0 and 1 and leaves the rest
		// unchanged.
		for (int iIndex = 0; iIndex < Index; ++iIndex)
		{
			if (null != IndexSlot[iIndex])
			{
				SetSlotActive(iIndex, false);
			}
		}
	}
	
	public void SetUnRegisterSlotActive(int Index)
	{
		SetSlotActive(Index, true);
	}

	private bool IsValidIndex(int _index)
	{
		if (IndexSlot != null && (_index >= 0  && IndexSlot.Count > _index))
		{
			return true;
		}

		return false;
	}

	private void SetSlotActive(int _index, bool _active)
	{
		if (IndexSlot != null)
		{
			int slotCount = IndexSlot.Count;
			if (_index < 0 || _index >= slotCount)
			{
				return;
			}
			else
			{
				if (null != IndexSlot[_index])
				{
					IndexSlot[_index].SetActive(_active);
				}
			}
		}
	}
}
