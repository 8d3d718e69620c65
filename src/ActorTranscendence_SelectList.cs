using UnityEngine;
using UnityEngine.UI;

public partial class ActorTranscendence_SelectList : MonoBehaviour, IActorDataHandler
{
	public LobbyTransSkillSlot transSkillSlot;
	public Text skillName;

	public GameObject unableObj;

	public ScrollContent_ActorCardSlotUI scrollContent;
	
	ActorDataList _actorDataList = new ActorDataList();
	
	/// <summary>
	/// An empty scroll list means no hero can be used; with no scroll content this never blocks.
	/// </summary>
	public bool IsUnableList()
	{
		if (null != scrollContent)
		{
			return scrollContent.itemCount <= 0;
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
}
