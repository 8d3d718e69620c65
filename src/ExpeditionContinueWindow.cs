/*
 * Lets the player move fallen expedition heroes between a candidate row and a row of revival slots
 * by tapping. Opening clears the revival slots, fills the candidate row with the team's dead
 * heroes and starts listening to slot taps; closing stops listening. Each tap adds a hero to one
 * row and removes that same instance from the other. The candidate row is compacted after each
 * removal so that filled slots stay at the front.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class ExpeditionContinueWindow : MainWindow
{
	/// <summary>
	/// Slots holding heroes picked for revival; a slot counts as empty when its slotData has no
	/// actorData.
	/// </summary>
	public List<ActorSlotUI>	revivalSlotList;
	/// <summary>
	/// Candidate slots; unused ones are hidden, and filled ones are kept contiguous from index 0.
	/// </summary>
	public List<ActorSlotUI>	actorSlotList;

	protected override WindowType	GetWindowType()	{	return	WindowType.expeditionContinue;	}

	protected override void	InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open()
	{
		this.InitRevivalSlotList();
		this.InitActorSlotList();

		// The click event is static, so the matching removal in OnProcess_Close is needed or a
		// closed window would keep reacting to taps.
		TouchSlotUI.eventClick	+=	this.OnTouchSlot;

		yield	return	null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		TouchSlotUI.eventClick -=	this.OnTouchSlot;

		yield	return	null;
	}

	private void	InitRevivalSlotList()
	{
		if(false == this.IsRevialSlotList())
			return;

		for(int i = this.revivalSlotList.Count, j = 0; j < i; ++j)
			this.revivalSlotList[j].Clear();
	}

	private void	AddRevivalSlotList(ActorData _data)
	{
		if(false == this.IsRevialSlotList())
			return;

		// Fills the first empty revival slot; when every slot is full, the hero is not placed.
		ActorSlotUI	empty_slot	= this.revivalSlotList.Find((ActorSlotUI actorSlotUI) =>	{
			return	null != actorSlotUI && null == actorSlotUI.slotData.actorData;
		});

		if(null != empty_slot)
			empty_slot.Init(_data, false, false, 0f);
	}

	private void	RemoveRevivalSlotList(ActorData _data)
	{
		if(false == this.IsRevialSlotList())
			return;

		ActorSlotUI	full_slot	= this.revivalSlotList.Find((ActorSlotUI actorSlotUI) =>	{
			// Matches by reference, so only the very same ActorData instance is removed, not
			// another instance with equal contents.
			return	null != actorSlotUI && null != actorSlotUI.slotData.actorData
					&& (object)actorSlotUI.slotData.actorData == (object)_data;
		});

		if(null != full_slot)
			full_slot.Clear();
	}

	private void	ClearActorSlotList()
	{
		if(false == this.IsActorSlotList())
			return;

		for(int i = this.actorSlotList.Count, j = 0; j < i; ++j)
		{
			this.actorSlotList[j].Clear();
			// Hidden as well as cleared so that AddActorSlotList can reveal slots one at a time.
			this.actorSlotList[j].gameObject.SetActive(false);
		}
	}

	private void	AddActorSlotList(ActorData _data)
	{
		if(false == this.IsActorSlotList())
			return;

		ActorSlotUI	empty_slot	= this.actorSlotList.Find((ActorSlotUI actorSlotUI) =>	{
			return	null != actorSlotUI && null == actorSlotUI.slotData.actorData;
		});

		if(null != empty_slot)
		{
			empty_slot.Init(_data, false, false, 0f);
			empty_slot.gameObject.SetActive(true);
		}
	}

	private void	RemoveActorSlotList(ActorData _data)
	{
		if(false == this.IsActorSlotList())
			return;

		ActorSlotUI	full_slot	= this.actorSlotList.Find((ActorSlotUI actorSlotUI) =>	{
			return	null != actorSlotUI && null != actorSlotUI.slotData.actorData
					&& (object)actorSlotUI.slotData.actorData == (object)_data;
		});

		if(null != full_slot)
		{
			full_slot.Clear();
			this.AlignActorSlotList();
		}
	}

	/// <summary>
	/// Pulls the slot after each empty one forward: [A, _, B, C] becomes [A, B, _, C] and then [A,
	/// B, C, _], and the trailing empty slot is hidden. RemoveActorSlotList empties one slot per
	/// call, and a single gap closes in one pass.
	/// </summary>
	private void	AlignActorSlotList()
	{
		if(false == this.IsActorSlotList())
			return;

		int	empty_slot_index	= 0;

		for(int i = this.actorSlotList.Count, j = 0; j < i; ++j)
		{
			if(null == this.actorSlotList[j].slotData.actorData)
			{
				empty_slot_index	= j + 1;

				if(empty_slot_index < i && null != this.actorSlotList[empty_slot_index].slotData.actorData)
				{
					this.actorSlotList[j].Init(this.actorSlotList[empty_slot_index].slotData.actorData, false, false, 0f);
					this.actorSlotList[j].gameObject.SetActive(true);
					this.actorSlotList[empty_slot_index].Clear();
					this.actorSlotList[empty_slot_index].gameObject.SetActive(false);
				}
				else
					this.actorSlotList[j].gameObject.SetActive(false);
			}
		}
	}

	private void	OnTouchSlot(TouchSlotUI _slot_ui, PointerEventData eventData)
	{
		if(null == _slot_ui)
			return;

		// Tapping an ActorSlot-type slot sends its hero back to the candidate row. Tapping a
		// TotalList_ActorSlot sends its hero to the revival slots, but only while fewer than five
		// are filled.
		switch(_slot_ui.touchSlotType)
		{
		case GameSlotType.ActorSlot:
			ActorSlotUI	actor_slot	= _slot_ui.GetComponent<ActorSlotUI>();

			if(null != actor_slot && null != actor_slot.slotData.actorData)
			{
				this.AddActorSlotList(actor_slot.slotData.actorData);
				this.RemoveRevivalSlotList(actor_slot.slotData.actorData);
			}
			break;
		case GameSlotType.TotalList_ActorSlot:
			ActorSlotUI	total_actor_slot	= _slot_ui.GetComponent<ActorSlotUI>();

			if(null != total_actor_slot && null != total_actor_slot.slotData.actorData
			   && this.GetRevivalActorCount() < 5)
			{
				this.AddRevivalSlotList(total_actor_slot.slotData.actorData);
				this.RemoveActorSlotList(total_actor_slot.slotData.actorData);
			}
			break;
		}
	}

	/// <summary>
	/// Counts revival slots that hold a hero, skipping null slots; returns 0 for a missing or empty
	/// list.
	/// </summary>
	private int	GetRevivalActorCount()
	{
		int	actor_count	= 0;

		if(null != this.revivalSlotList)
		{
			int	count	= this.revivalSlotList.Count;

			if(0 < count)
			{
				for(int i = 0; i < count; ++i)
				{
					ActorSlotUI	actorSlot_ui	= this.revivalSlotList[i];

					if(null != actorSlot_ui && null != actorSlot_ui.slotData.actorData)
						++actor_count;
				}
			}
		}

		return	actor_count;
	}

	private bool	IsActorSlotList()
	{
		return	null != this.actorSlotList && 0 < this.actorSlotList.Count;
	}

	private bool	IsRevialSlotList()
	{
		return	null != this.revivalSlotList && 0 < this.revivalSlotList.Count;
	}

	/// <summary>
	/// 원정 팀에서 쓰러진 영웅들을 살릴 후보로 보인다.
	/// </summary>
	private void	InitActorSlotList()
	{
		this.ClearActorSlotList();

		BattleHandle_Expedition	handle	= (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
		List<BattleActorData>	list	= handle.myTeamData.actorList;
		// Valid dead members are added in team order, each resolved from its serial through
		// ActorDataMgr.
		for(int i = 0; i < list.Count; ++i)
		{
			if(list[i].IsValidActor() && list[i].IsDeadActor())
				this.AddActorSlotList(ActorDataMgr.Instance.GetActorData(list[i].actorSerial));
		}
	}
}
