/*
 * Shows and hides the hero screen's accessory inventory, a full list that leads into a per-set
 * list. Opening resets to the full list, activates the parent objects and plays the open tween
 * curve. Closing hides both lists and plays the close curve. Both send ActorDataMgr's
 * inventory-open event. While enabled, the inventory listens for touches on full-list cards and
 * for a picked accessory, which it shows in the owned-accessory popup. It also listens for growth
 * or promotion mode, which closes it. Whether the inventory counts as open is read from the two
 * lists' active state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class HeroAccessoryInventory : MonoBehaviour 
{
	// 유물 전체 목록
	public AccessoryInventory_AllList    accessoryAllListUI = null;
	// 유물 부속 목록
	public AccessoryInventory_AccessoryList accessoryListUI = null;

	public AnimationCurve aniOpenCurve	= null;
	public AnimationCurve aniCloseCurve	= null;

	private TweenPosition	_TweenPosition = null;
	private GameObject		_parentObj = null;

	public void InitData()
	{
		if( null != accessoryAllListUI )
		{
			accessoryAllListUI.InitData();
		}
	}

	/// <summary>
	/// Either list being active counts as open, so the toggle closes from either list and always
	/// opens to the full list.
	/// </summary>
	public void OnOffAccessoryInven()
	{
		if( IsCloseInventory() )
		{
			OpenInventory();
		}
		else
		{
			CloseInventory();
		}
	}

	private void Init()
	{
		// Both lists are hidden first, so the full list ends up as the only one shown.
		CloseAccessoryList();
		UIMgr.SetActive( accessoryAllListUI.gameObject, true );
	}

	private void OpenAniCurve()
	{
		SetActiveInventory(true);
		if( null != _TweenPosition )
		{
			_TweenPosition.animationCurve = aniOpenCurve;
			_TweenPosition.ResetToBeginning();
			_TweenPosition.enabled = true;
		}
	}

	private void CloseAniCurve()
	{
		if( null != _TweenPosition )
		{
			_TweenPosition.animationCurve = aniCloseCurve;
			_TweenPosition.ResetToBeginning();
			_TweenPosition.enabled = true;
		}
		SetActiveInventory(false);
	}

	public void SetActiveInventory(bool _active)
	{
		if( null == _parentObj )
		{
			// The parent is cached on first use; SetActive is called only when the state actually
			// changes.
			_parentObj = this.gameObject.transform.parent.gameObject;
		}

		if( null != _parentObj && _parentObj.activeSelf != _active )
			_parentObj.SetActive(_active);

		if( this.gameObject.activeSelf != _active )
			this.gameObject.SetActive(_active);
	}

	private void OnChangedHeroInfoMode(HeroInfoType _info_type, bool _is_mode)
	{
		switch( _info_type )
		{
		case HeroInfoType.Growup:
		case HeroInfoType.Promote:
			// Entering growth or promotion mode closes the inventory; leaving that mode does not
			// reopen it.
			if( _is_mode )
			{
				CloseInventory();
			}
			break;
		}
	}

	private void SetActiveAccessoryList(bool _is_open_all_list)
	{
		UIMgr.SetActive( accessoryListUI.gameObject, !_is_open_all_list );
		UIMgr.SetActive( accessoryAllListUI.gameObject, _is_open_all_list );
	}

	private void CloseAccessoryList()
	{
		if( null != accessoryAllListUI )
			accessoryAllListUI.gameObject.SetActive(false);

		if( null != accessoryListUI )
			accessoryListUI.gameObject.SetActive(false);
	}

	private bool IsOpenInventory()
	{
		return accessoryAllListUI.gameObject.activeSelf || accessoryListUI.gameObject.activeSelf;
	}

	private bool IsCloseInventory()
	{
		return !accessoryAllListUI.gameObject.activeSelf && !accessoryListUI.gameObject.activeSelf;
	}

	//===============================================================
	//--- Unity Functions(Public)
	//===============================================================

	private void OnEnable()
	{
		if( null == _TweenPosition )
		{
			_TweenPosition = GetComponent<TweenPosition>();
		}

		TouchSlotUI.eventClick					+= OnClickAccessorySlot;
		AccessoryDataMgr.eventChangedSelectAccessoryData += OnChangedSelectAccessoryData;
		ActorDataMgr.eventChangedHeroInfoMode += OnChangedHeroInfoMode;
	}

	public void OpenInventory()
	{
		Init();
		OpenAniCurve();
		ActorDataMgr.SendEvent_OpenAccessoryInven(true);
	}

	public void CloseInventory()
	{
		// The guard sends the close event only for an inventory that was open.
		if( IsOpenInventory() )
		{
			CloseAccessoryList();
			CloseAniCurve();
			ActorDataMgr.SendEvent_OpenAccessoryInven(false);
		}
	}

	/// <summary>
	/// An accessory card of the full list opens the list of its accessories.
	/// </summary>
	private void OnClickAccessorySlot(TouchSlotUI _slot_ui, PointerEventData _event_data)
	{
		if( null == _slot_ui || _slot_ui.touchSlotType != GameSlotType.AccessoryCardSlot )
			return;

		// Only cards in the full list's scroll content switch views; cards of the same slot type
		// elsewhere are ignored. The per-set list loads by the card's set ID.
		if( null != accessoryAllListUI && null != accessoryAllListUI.scrollContent && 0 <= accessoryAllListUI.scrollContent.GetInstanceObjectIndex(_slot_ui.gameObject) )
		{
			SetActiveAccessoryList(false);
			AccessoryCardSlotUI card = _slot_ui.GetComponent<AccessoryCardSlotUI>();
			if( null != card && null != card.accessorySetScript )
				accessoryListUI.UpdateAccessoryDataList(card.accessorySetScript.ID);
		}
	}

	/// <summary>
	/// A picked accessory is shown in the owned accessory popup.
	/// </summary>
	private void OnChangedSelectAccessoryData(AccessoryData _accessory_data)
	{
		// A pick made while the inventory is closed opens no popup.
		if( null != _accessory_data && IsOpenInventory() )
		{
			SubWindow_HasAccessoryInfo.accessoryData = _accessory_data;
			UIMgr.OpenSubWindow(SubWindowType.actorHasAccessoryInfo);
		}
	}

	private void OnDisable()
	{
		TouchSlotUI.eventClick					-= OnClickAccessorySlot;
		AccessoryDataMgr.eventChangedSelectAccessoryData -= OnChangedSelectAccessoryData;
		ActorDataMgr.eventChangedHeroInfoMode -= OnChangedHeroInfoMode;
	}
}
