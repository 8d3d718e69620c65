/*
 * Lists the held heroes that can fill one material slot and lets the player pick one. A slot opens
 * it through SetActorList. Touching a row records the selection and redraws the rows; the redraw
 * marks the selected row and enables the add button. OnClickAddStuff hands the pick to
 * TempleSubActorCombine, and Close resets the selection and asks the combine panel to recheck its
 * button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ProtoDefine.GameProtocol;

public partial class TempleSubActorCombineSelecter : MonoBehaviour
{
	public TempleSubActorCombine				subActorCombine;
	public ScrollRect							_actorCombineScrollRect;
	public Button								addStuffButton;

	ScrollContent_TempleActorCombineItem		_actorCombineItemContent = null;
	int											_stuff_actor_id = 0;
	List<ActorData>								_actorList = null;
	ActorData									_selectActorData;
	TempleSubActorCombineSlot					_stuff_Slot;
	int											_equipCount;

	void Awake()
	{
		if (null != _actorCombineScrollRect)
		{
			_actorCombineItemContent = _actorCombineScrollRect.content.GetComponent<ScrollContent_TempleActorCombineItem>();
			if (null != _actorCombineItemContent)
			{
				// Rows are drawn through this callback, so selection marks and the add button are
				// only set when the content redraws.
				_actorCombineItemContent.eventItemUpdate = OnScrollUpdateActorCombineListItem;
			}
		}
	}

	public void SetActorList(List<ActorData> _stuff_actor_list, TempleSubActorCombineSlot _slot)
	{
		_actorList = _stuff_actor_list;
		if (_actorList != null)
			_actorCombineItemContent.TryListUpdate(_actorList.Count);
		if (null != _slot)
		{
			// A null slot keeps the slot stored earlier.
			_stuff_Slot = _slot;
		}
		if (null != addStuffButton)
		{
			// Stays off until a redraw reaches the selected row.
			addStuffButton.interactable = false;
		}
	}

	public void Close()
	{
		_stuff_actor_id = 0;
		_selectActorData = null;
		_stuff_Slot = null;
		_actorCombineItemContent.TryListUpdate();
		if (null != subActorCombine)
		{
			subActorCombine.CheckMaterialActors();
		}
		this.gameObject.SetActive(false);
	}

	void OnScrollUpdateActorCombineListItem(int _item_index, TempleSubActorCombineItem _instance)
	{
		if (_actorList != null && _item_index >= 0 && _item_index < _actorList.Count)
		{
			_instance.Init(_actorList[_item_index]);

			// Compared by reference, so only the exact ActorData that was touched counts as
			// selected. The button is never turned off here.
			bool select = (_selectActorData != null && _selectActorData == _instance.ActorData);
			_instance.OnSelectActor(select);
			if (null != addStuffButton)
			{
				if (select)
				{
					addStuffButton.interactable = true;
				}
			}
		}
	}

	void OnEnable()
	{
		// Subscribed only while enabled, because every TouchSlotUI shares this click event.
		TouchSlotUI.eventClick += OnTouchSlot;
	}

	void OnDisable()
	{
		TouchSlotUI.eventClick -= OnTouchSlot;
	}

	/// <summary>
	/// Touching a hero row of the list selects it.
	/// </summary>
	void OnTouchSlot(TouchSlotUI _slot_ui, PointerEventData _event_data)
	{
		if (null == _slot_ui || null == _actorCombineItemContent || null == _actorList)
			return;

		// A negative index means the touched slot is not a row of this list, so touches elsewhere
		// are ignored.
		int index = _actorCombineItemContent.GetInstanceObjectIndex(_slot_ui.gameObject);
		TempleSubActorCombineItem item = _slot_ui.GetComponent<TempleSubActorCombineItem>();
		if (index < 0 || null == item)
			return;

		_selectActorData = item.ActorData;
		_actorCombineItemContent.TryListUpdate();
	}

	/// <summary>
	/// The add button puts the selected hero in the material slot and closes the list.
	/// </summary>
	public void OnClickAddStuff()
	{
		if (null != subActorCombine && null != _stuff_Slot && null != _selectActorData)
			subActorCombine.SetStuffActor(_stuff_Slot, _selectActorData);
		Close();
	}
}
