/*
 * Lists the heroes that can be promotion ingredients in a scroll view. Init starts a reload of
 * _actorDataList, and the IActorDataHandler callback NotifyChangedActorDataList keeps only
 * max-level heroes and redraws. A snapshot of that max-level set lets a deselection restore the
 * list without reloading. Touching a card toggles it in ActorDataMgr's ingredient list, which the
 * card checks mirror.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class ActorPromotionWindow_SelectList : MonoBehaviour, IActorDataHandler
{
	public ScrollContent_ActorCardSlotUI scrollContent;

	ActorDataList _actorDataList = new ActorDataList();
	/// <summary>
	/// Snapshot of the max-level heroes taken on each notify; SetMaxLevelActorDataList rebuilds the
	/// visible list from it.
	/// </summary>
	List<ActorData> _maxLevelList = new List<ActorData>();
	
	public void Init()
	{
		if (_actorDataList != null)
		{
			_actorDataList.BeginProcess();
		}
	}

	private void AddMaxLevelActorDataList()
	{
		// An empty list leaves the previous snapshot untouched.
		if (_actorDataList == null || _actorDataList.Count <= 0)
		{
			return;
		}

		ActorData target_acotr_data = null;
		_maxLevelList.Clear();
		for (int i = 0, count = _actorDataList.Count; i < count; ++i)
		{
			target_acotr_data = _actorDataList.actorList[i];
			if (target_acotr_data != null &&
				target_acotr_data.actorScript != null &&
				target_acotr_data.actorLevel == target_acotr_data.actorMaxLevel)
			{
				_maxLevelList.Add(target_acotr_data);
			}
		}
	}

	void OnSelectedActorData(ActorData _actor_data)
	{
		// A null selection puts the snapshot back without a reload; any real selection reloads
		// through Init.
		if (_actor_data == null)
		{
			SetMaxLevelActorDataList();
			return;
		}
		else
		{ 
			Init();
		}
	}

	void OnChangedIngredientList()
	{
		if (null != scrollContent)
		{
			// Redraws the cards already shown, so their check marks follow the ingredient list.
			scrollContent.TryListUpdate();
		}
	}

	void SetMaxLevelActorDataList()
	{
		if (_actorDataList == null)
		{
			return;
		}

		// The list is emptied and refilled from the snapshot, then the scroll view is sized to the
		// snapshot's count.
		_actorDataList.ClearList();
		int list_count = _maxLevelList.Count;
		if (_maxLevelList != null && _maxLevelList.Count > 0)
		{
			for (int i = 0; i < list_count; ++i)
			{
				_actorDataList.InsertActor(_maxLevelList[i], false);
			}
		}

		scrollContent.TryListUpdate(list_count);
	}

	private void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
	{
		switch (_type)
		{
		// After a promotion the hero and the used-up ingredients have changed, so the list is
		// loaded again.
		case HeroInfoType.Promote:
			Init();
			break;
		}
	}

	void OnEnable()
	{
		TouchSlotUI.eventClick += OnClickTouchSlot;

		ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
		ActorDataMgr.eventChangedIngredientList += OnChangedIngredientList;
		ActorDataMgr.eventChangedActorData += OnChangedActorData;
	}

	void OnDisable()
	{
		TouchSlotUI.eventClick -= OnClickTouchSlot;

		ActorDataMgr.eventSelectedActorData -= OnSelectedActorData;
		ActorDataMgr.eventChangedIngredientList -= OnChangedIngredientList;
		ActorDataMgr.eventChangedActorData -= OnChangedActorData;
	}

	void Awake()
	{
		if (null != scrollContent)
		{
			// Assigned rather than added, so this handler replaces any earlier one.
			scrollContent.eventItemUpdate = OnScrollUpdateActorCard;
		}

		if (_actorDataList != null)
		{
			// Set up once with normal ordering and no ignore filter; this object is registered as
			// the list's handler.
			_actorDataList.Init(ActorDataAlignType.Normal , ActorIgnoreFilter.None , new ActorDataFilter());
			_actorDataList.SetHandler(this);
		}
	}

	#region interface IActorDataHandler
	public ActorDataList GetActorDataList()
	{
		return _actorDataList;
	}

	/// <summary>
	/// After a reload only the heroes at max level stay in the list.
	/// </summary>
	public void NotifyChangedActorDataList()
	{
		if (null != scrollContent)
		{
			AddMaxLevelActorDataList();
			SetMaxLevelActorDataList();
		}
	}
	#endregion interface IActorDataHandler

	void OnScrollUpdateActorCard(int _item_index, ActorCardSlotUI _instance)
	{
		ActorData actor_data = _actorDataList.GetActorData(_item_index);
		if (actor_data == null)
		{
			_instance.Clear();
			return;
		}

		_instance.Init(actor_data, false, false, 0.0f);
		_instance.SetMark(actor_data);
		// Each card marks the selected hero and checks heroes already in the ingredient list.
		_instance.SetSelectImage(actor_data == ActorDataMgr.Instance.selectedActorData);
		_instance.SetCheck(ActorDataMgr.Instance.ingredientList.Contains(actor_data));
	}

	/// <summary>
	/// A promotion ingredient is another max-level hero of the same grade; the leader, a locked or
	/// exploring hero and a battle or defense team member are refused with their message.
	/// </summary>
	bool IsIngredient(ActorData _actor_data)
	{
		ActorData select_data = ActorDataMgr.Instance.selectedActorData;
		// These cases are refused silently: no selection, the selected hero itself, or a different
		// grade.
		if (select_data == null || _actor_data == select_data || _actor_data.actorGrade != select_data.actorGrade)
			return false;

		// Checks run in this order and show only the first matching message.
		if (_actor_data.IsTeamLeader)
			Helper_MsgBox.ShowMsg((int)ActionCode.Actor.combine_unregiste_account_leader);
		else if (_actor_data.IsLockActor)
			Helper_MsgBox.ShowMsg((int)ActionCode.Actor.Hero_lock);
		else if (_actor_data.isExploreTeamMember)
			Helper_MsgBox.ShowMsg((int)ActionCode.Actor.Explore_hero_team);
		else if (_actor_data.isDefenseMember)
			Helper_MsgBox.ShowMsg((int)ActionCode.Actor.combine_unregiste_arena_defense);
		else if (_actor_data.isTeamMember)
			Helper_MsgBox.ShowMsg((int)ActionCode.Actor.Combine_unregiste_team_member);
		else
			return true;
		return false;
	}

	/// <summary>
	/// A touched card is picked as an ingredient (up to the hero's grade) or given back.
	/// </summary>
	void OnClickTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (null == _slot_ui || null == scrollContent)
		{
			return;
		}

		int index = scrollContent.GetInstanceObjectIndex(_slot_ui.gameObject);
		ActorData actor_data = (0 <= index) ? _actorDataList.GetActorData(index) : null;
		if (actor_data == null)
		{
			return;
		}

		// Heroes already picked skip IsIngredient, so they can always be toggled back out. New
		// picks are limited to the selected hero's grade. A false result from ToggleIngredient
		// shows the slot-full message; for a grade-3 hero with three picked, a fourth touch gets
		// that message.
		if ((ActorDataMgr.Instance.ingredientList.Contains(actor_data) || IsIngredient(actor_data))
			&& false == ActorDataMgr.Instance.ToggleIngredient(actor_data, ActorDataMgr.Instance.selectedActorData.actorGrade))
		{
			Helper_MsgBox.ShowMsg((int)ActionCode.Actor.Promote_slot_max);
		}
	}
}
