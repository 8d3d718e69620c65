/*
 * Shows one material slot of a combine recipe and opens the selecter on its candidate heroes when
 * clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class TempleSubActorCombineSlot : MonoBehaviour, IPointerClickHandler
{
	public Image						_selectImage;

	public TempleSubActorCombineSelecter
										_actorCombineSelecter;

	GDS_ClientDefine.GDS_Actor			_curActor = null;

	List<ActorData>						_actorList = null;

	ActorSlotUI							_actorSlot = null;

	GrayUI								_grayUi = null;

	void Awake()
	{
		if (null == _actorSlot)
		{
			_actorSlot = GetComponent<ActorSlotUI>();
		}

		if (null == _grayUi)
		{
			_grayUi = GetComponent<GrayUI>();
		}
	}

	public void Init(GDS_ClientDefine.GDS_Actor _actor, List<ActorData> _stuff_actor_list)
	{
		OnSelectActor(false);

		_curActor = _actor;
		_actorList = _stuff_actor_list;

		if (_curActor != null && null != _actorSlot)
		{			
			// The material is shown at its max level, matching FindActorList, which only offers
			// max-level heroes.
			_actorSlot.Init(_curActor, _curActor.LevelMax, _curActor.LevelMax, 0, 0, 0, false);
		}
		if (_actorList != null && null != _grayUi)
		{
			// The slot turns gray when no held hero can fill it. It can still be clicked, and then
			// opens an empty list.
			bool IsGray = (_actorList.Count <= 0)?true : false;
			_grayUi.SetGrayMaterial(IsGray);
		}
	}
	
	/// <summary>
	/// Opens the selecter on this slot's owned material actors.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if (null != _actorCombineSelecter && null != _actorList)
		{
			// The selecter is activated before SetActorList so that its Awake has already found
			// the scroll content SetActorList uses.
			_actorCombineSelecter.gameObject.SetActive(true);
			_actorCombineSelecter.SetActorList(_actorList, this);
			OnSelectActor(true);
		}
	}

	public void OnSelectActor(bool _on_select)
	{
		if (null != _selectImage)
		{
			_selectImage.enabled = _on_select;
		}
	}	
}
