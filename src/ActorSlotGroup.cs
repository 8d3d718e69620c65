/*
 * Picks which one of several slot groups to show for a team size and forwards register and
 * unregister counts to it. InitActiveSlot must run first, because it stores the index that
 * SetRegisterGroupSlot and SetUnRegisterGroupSlot use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ActorSlotGroup : MonoBehaviour
{
	public List<ActorSlotIndex> IndexSlot;
	private int nIndexSlot;

	public void InitActiveSlot(int NeedCount)
	{
		Clear();
		if (IndexSlot != null)
		{
			// NeedCount counts from 1, so a NeedCount of 3 shows IndexSlot[2]. Clear has already
			// hidden every group, so only that one is active afterwards.
			int UIindex = NeedCount - 1;
			nIndexSlot = UIindex;
			if (IndexSlot.Contains(IndexSlot[UIindex]))
			{
				ActorSlotIndex instance = IndexSlot[UIindex];
				instance.gameObject.SetActive(true);
				instance.InitSlot();
			}
		}
	}
	
	public void SetRegisterGroupSlot(int _member_count)
	{
		if (null != IndexSlot[nIndexSlot])
		{
			IndexSlot[nIndexSlot].SetRegisterSlotActive(_member_count);
		}
	}
	
	public void SetUnRegisterGroupSlot(int _member_count)
	{
		if (null != IndexSlot[nIndexSlot])
		{
			IndexSlot[nIndexSlot].SetUnRegisterSlotActive(_member_count);
		}
	}
	
	void Clear()
	{
		int Count = IndexSlot.Count;
		for (int i = 0; i < Count; ++i)
		{
			IndexSlot[i].gameObject.SetActive(false);
		}
	}
}
