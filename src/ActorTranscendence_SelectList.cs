using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class ActorTranscendence_SelectList : MonoBehaviour, IActorDataHandler
{
	public LobbyTransSkillSlot transSkillSlot;
	public Text skillName;

	public GameObject unableObj;

	public ScrollContent_ActorCardSlotUI scrollContent;
	
	ActorDataList _actorDataList = new ActorDataList();
	
	/// <summary>
	/// An empty scroll list with no hero picked out of it means no hero can be used; with no scroll
	/// content this never blocks.
	/// </summary>
	public bool IsUnableList()
	{
		if (null != scrollContent)
		{
			return scrollContent.itemCount <= 0 && null == ActorDataMgr.Instance.ingredientData;
		}
		return false;
	}

	private void BeginDataList()
	{
		if (_actorDataList != null)
		{
			_actorDataList.BeginProcess();

			// The "unable" marker appears only when no hero is eligible after the list is rebuilt.
			bool isActive = _actorDataList.Count <= 0;
			UIMgr.SetActive(unableObj, isActive);
		}
	}

	void OnChangedIngredientData(ActorData _ingredient_data)
	{
		// Only a cleared ingredient triggers a rebuild, which puts the hero back into the list.
		if (_ingredient_data == null)
		{
			BeginDataList();
		}
	}

	void RemoveActorData(ulong _serial_id)
	{
		if (_actorDataList != null)
		{
			_actorDataList.RemoveActorFromSerial(_serial_id);
		}
	}

	void OnEnable()
	{
		TouchSlotUI.eventClick += OnClickTouchSlot;

		ActorDataMgr.eventChangedIngredientData += OnChangedIngredientData;
	}
	
	void OnDisable()
	{
		TouchSlotUI.eventClick -= OnClickTouchSlot;

		ActorDataMgr.eventChangedIngredientData -= OnChangedIngredientData;
	}

	void Awake()
	{
		if (null != scrollContent)
		{
			scrollContent.eventItemUpdate = OnScrollUpdateActorCard;
		}

		if (_actorDataList != null)
		{
			_actorDataList.SetHandler(this);
		}
	}

	#region interface IActorDataHandler
	public ActorDataList GetActorDataList()
	{
		return _actorDataList;
	}

	public void NotifyChangedActorDataList()
	{
		if (null != scrollContent)
		{
			// The scroll count is refreshed after RemoveActorDataList, so it matches the list that
			// is finally shown.
			RemoveActorDataList();

			scrollContent.TryListUpdate(_actorDataList.Count);
		}
	}
	#endregion interface IActorDataHandler

	/// <summary>
	/// Lists the heroes that can be used up, with the transcendence skill the next count brings.
	/// </summary>
	public void Init()
	{
		ActorData actor_data = ActorDataMgr.Instance.selectedActorData;

		if (null != actor_data && null != actor_data.actorScript)
		{
			GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(Helper_Actor.GetTransSkillID(actor_data.actorScript, actor_data.transCount + 1));
			if (null != transSkillSlot)
				transSkillSlot.Init(skill, true, actor_data.actorGrade, true, false, true, false);
			if (null != skillName)
				skillName.text = (null != skill) ? LocalizeMgr.GetLocalizeString(skill.InName) : string.Empty;
		}

		if (_actorDataList != null)
			_actorDataList.Init(ActorDataAlignType.Level, ActorIgnoreFilter.None, new ActorDataFilter());

		BeginDataList();
	}

	/// <summary>
	/// A hero to be used up is a copy of the selected hero's bundle or a transcendence material,
	/// free of locks and teams.
	/// </summary>
	void RemoveActorDataList()
	{
		ActorData select_data = ActorDataMgr.Instance.selectedActorData;
		List<ActorData> actor_list = _actorDataList.actorList;

		for (int i = actor_list.Count - 1; 0 <= i; i--)
		{
			ActorData actor_data = actor_list[i];
			bool is_ingredient = select_data != null && actor_data != select_data && actor_data.actorScript != null
				&& (actor_data.actorBundleID == select_data.actorBundleID || actor_data.actorScript.ActorMaterialType == GDE_ActorMaterialType.AvatarTrans)
				&& false == actor_data.IsLockActor && false == actor_data.IsTeamLeader
				&& false == actor_data.isBattleTeamMember && false == actor_data.isNotTeamMember && false == actor_data.isExploreTeamMember;

			if (false == is_ingredient)
				_actorDataList.RemoveActor(i);
		}
	}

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
	}

	/// <summary>
	/// A touched hero becomes the one used up and leaves the list; the hero picked before comes
	/// back.
	/// </summary>
	void OnClickTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
	{
		if (null == _slot_ui || null == scrollContent)
			return;

		int index = scrollContent.GetInstanceObjectIndex(_slot_ui.gameObject);
		ActorData actor_data = (0 <= index) ? _actorDataList.GetActorData(index) : null;
		if (actor_data == null)
			return;

		if (null != ActorDataMgr.Instance.ingredientData)
			BeginDataList();

		ActorDataMgr.Instance.SetIngredientData(actor_data);
		RemoveActorData(actor_data.actorSerialID);
		scrollContent.TryListUpdate(_actorDataList.Count);
	}
}
