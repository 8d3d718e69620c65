using UnityEngine;
using System;
using System.Collections.Generic;

public partial class ActorPromotionWindow_SelectList : MonoBehaviour, IActorDataHandler
{
	public ScrollContent_ActorCardSlotUI scrollContent;

	ActorDataList _actorDataList = new ActorDataList();
	List<ActorData> _maxLevelList = new List<ActorData>();
	
	public void Init()
	{
		if (_actorDataList != null)
		{
			_actorDataList.BeginProcess();
		}
	}

	/// <summary>
	/// Collects only heroes at their maximum level, the ones that can fill promotion ingredient
	/// slots.
	/// </summary>
	private void AddMaxLevelActorDataList()
	{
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
		// A null selection switches the list to the cached max-level heroes; any real selection
		// rebuilds the full list.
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
			scrollContent.TryListUpdate();
		}
	}

	void SetMaxLevelActorDataList()
	{
		if (_actorDataList == null)
		{
			return;
		}

		// The list is emptied first and refilled from the cache, so heroes below max level drop
		// out.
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
		// After a promotion the list is rebuilt, since levels and the set of heroes have changed.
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
			scrollContent.eventItemUpdate = OnScrollUpdateActorCard;
		}

		if (_actorDataList != null)
		{
			// Handler and sort mode are set in Awake so they exist before OnEnable or Init runs
			// BeginProcess.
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
}
