/*
 * Lists the held runes of one rune set in a reusable scroll list and keeps that list in step with
 * RuneDataMgr. UpdateRuenDataList loads a set's runes, its icon and its 2-set and 4-set option
 * texts, and OnScrollUpdateRuneListItem fills each scroll row from _runeDataList. The manager's
 * events, subscribed while the object is enabled, reload the set after enhance, sell, equip and
 * unequip, and move the check mark as runes are picked. Outside sell mode, _selectRuneSlot holds
 * the row instance that shows the picked rune; in sell mode runes are marked through their own
 * IsCheck flag instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GDS_ClientDefine;

public partial class RuneInventory_RuneList : MonoBehaviour
{
	public UIAssetIcon runeImage;
	public LocalizeString rune2SetOptionText;
	public LocalizeString rune4SetOptionText;
	public Text runeCountText;
	public ScrollContent_RuneSlotUI scrollContent;
	public GameObject runeDismantleObject;
	public Button makeButton;
	public Button dismantleButton;
	public Transform skillGroupTransform;

	private int _runeSetID;
	private Transform      _runeInvneParentTransform;
	private RuneSlotUI     _selectRuneSlot;
	private List<RuneData> _runeDataList = new List<RuneData>();

	private void UpdateSortList()
	{
		{
			// The list is sorted before the scroll is resized, since rows read _runeDataList by
			// index.
			_runeDataList.Sort(RuneDataComparer.GetType());
			scrollContent.TryListUpdate(_runeDataList.Count);
		}
	}

	private void OnEnhanceRune(RuneData _rune_data)
	{
		if (null != _rune_data && null != _rune_data.runeScript)
		{
			// Reloads the enhanced rune's own set, which becomes the shown set if it was another
			// one.
			UpdateRuenDataList(_rune_data.runeScript.RuneSet);
		}
	}

	private void OnSellRuneList(int _rune_set_id)
	{
		// Set IDs of 0 or below are ignored.
		if (0 < _rune_set_id)
		{
			{
				UpdateRuenDataList(_rune_set_id);
			}
		}
	}

	private void OnSellRune(int _rune_set_id)
	{
		{
			UpdateRuenDataList(_rune_set_id);
		}
	}

	private void OnEquipRune(RuneData _rune_data, ActorData _actor_data)
	{
		if (null != _rune_data)
		{
			UpdateRuenDataList(_rune_data.runeScript.RuneSet);
		}
	}

	private void OnUnequipRune(RuneData _rune_data, ActorData _actor_data)
	{
		// Unequipping refreshes only when the rune belongs to the set already shown.
		if (null != _rune_data && _rune_data.runeScript.RuneSet == _runeSetID)
		{
			UpdateRuenDataList(_rune_data.runeScript.RuneSet);
		}
	}

	private void OnChangedSelectRuneData(RuneData _rune_data)
	{
		// Only unequipped runes that are in this list move the mark; the old row is unmarked
		// before the new row takes it.
		if (null != _rune_data && false == _rune_data.IsEquipped)
		{
			int index = GetIndex(_rune_data.runeSerialID);
			if (0 <= index)
			{
				SetActiveCheck(false);
				_selectRuneSlot = scrollContent.GetInstance(index);
				SetActiveCheck(true);
			}
		}
	}

	private void OnChangedSeledtSellRuneData(RuneData _rune_data)
	{
		if (null != _rune_data && false == _rune_data.IsEquipped)
		{
			int index = GetIndex(_rune_data.runeSerialID);
			if (0 <= index)
			{
				SetActiveCheck(false);
				_selectRuneSlot = scrollContent.GetInstance(index);
				SetActiveCheck(true);
			}
		}
	}		

	private void SetActiveCheck(bool _active)
	{
		if (null != _selectRuneSlot)
		{
			_selectRuneSlot.SetActiveCheckImage(_active);
		}
	}

	private int GetIndex(ulong _serial_id)
	{
		if (null != _runeDataList && 0 < _runeDataList.Count)
		{
			// Returns the row of the rune with this serial, or -1 when the list is empty or holds
			// no such rune.
			return _runeDataList.FindIndex(_rune_data =>
			{
				return null != _rune_data && _serial_id == _rune_data.runeSerialID;
			});
		}
		return -1;
	}


	private void SetActiveButton(bool _interactable)
	{
		if (null != makeButton)
			makeButton.interactable = _interactable;
		if (null != dismantleButton)
			dismantleButton.interactable = _interactable;
	}

	private void Clear()
	{	
		if (null != runeImage)        runeImage.UnloadImage();
		// Clear unloads the set icon and makes both buttons interactable again.
		SetActiveButton(true);
	}


	void OnEnable()
	{
		// Scroll item 0 is selected each time the list is enabled; the handlers below are removed
		// again in OnDisable.
		if (null != scrollContent)	
		    scrollContent.SelectedItemIndex(0);

		UIMgr.eventClosedSubWindow          += OnClosedSubWindow;
		TouchSlotUI.eventClick              += OnClickRuneSlot;
		RuneDataMgr.eventEnhanceRune        += OnEnhanceRune;
		RuneDataMgr.eventSellRuneList       += OnSellRuneList;
		RuneDataMgr.eventSellRune           += OnSellRune;
		RuneDataMgr.eventEquipRune          += OnEquipRune;
		RuneDataMgr.eventUnequipRune        += OnUnequipRune;
		RuneDataMgr.eventChangedSellMode    += OnChangedSellMode;
		RuneDataMgr.eventChangedSelectRuneData += OnChangedSelectRuneData;
		RuneDataMgr.eventChangedSelectSellRuneData += OnChangedSeledtSellRuneData;
	}

	void Awake()
	{
		if (null != scrollContent)
		{
		    scrollContent.eventItemUpdate  = OnScrollUpdateRuneListItem;
		}
		// Stores the transform three levels up the hierarchy, so this object needs at least three
		// ancestors.
		_runeInvneParentTransform = transform.parent.parent.parent;
	}

	/// <summary>
	/// Shows the held runes of one set (removing its new marks) with the set's two options.
	/// </summary>
	public void UpdateRuenDataList(int _rune_set_id)
	{
		_runeSetID = _rune_set_id;
		_runeDataList = RuneDataMgr.Instance.GetRuneList(_rune_set_id);
		// The set's new-rune marks are removed once the set is opened.
		RuneDataMgr.Instance.RemoveNewRuneSet(_rune_set_id);

		GDS_RuneSet setScript = GameDataSheetManager.GetData<GDS_RuneSet>(_rune_set_id);
		if (null != runeImage && null != setScript)
			runeImage.LoadImage(setScript.IconPath);
		if (null != rune2SetOptionText && null != setScript)
			rune2SetOptionText.SetLocaleKey("skill_" + setScript.Set2PassiveSkill);
		if (null != rune4SetOptionText && null != setScript)
			rune4SetOptionText.SetLocaleKey("skill_" + setScript.Set4PassiveSkill);
		if (null != runeCountText)
			runeCountText.text = _runeDataList.Count.ToString();

		// Make and dismantle are interactable only while the set holds at least one rune.
		SetActiveButton(0 < _runeDataList.Count);

		if (null != scrollContent)
			UpdateSortList();
	}

	void OnScrollUpdateRuneListItem(int _item_index, RuneSlotUI _instance)
	{
		if (null == _instance || _item_index < 0 || _runeDataList.Count <= _item_index)
			return;

		RuneData rune = _runeDataList[_item_index];
		_instance.Init(rune);
		// A row is checked when its rune is picked for sale, or when it is the selected row
		// outside sell mode; equipped runes are grayed in sell mode.
		_instance.SetActiveCheckImage(rune.IsCheck || (_selectRuneSlot == _instance && !RuneDataMgr.Instance.isSellMode));
		UIMgr.SetActive(_instance.newImageObject, RuneDataMgr.Instance.IsNewRune(rune));
		_instance.SetGrayUI(RuneDataMgr.Instance.isSellMode && rune.IsEquipped);
	}

	/// <summary>
	/// Touching a rune of this list picks it (for the tooltip, or for the sale in sell mode).
	/// </summary>
	void OnClickRuneSlot(TouchSlotUI _slot_ui, PointerEventData _event_data)
	{
		if (null == _slot_ui || null == scrollContent)
			return;

		// Indices outside the list are ignored, so touches that do not map to one of its rows do
		// nothing here.
		int index = scrollContent.GetInstanceObjectIndex(_slot_ui.gameObject);
		if (index < 0 || _runeDataList.Count <= index)
			return;

		RuneDataMgr.Instance.SelectRune(_runeDataList[index]);
		// In sell mode the rows are redrawn so their check marks follow each rune's IsCheck state.
		if (RuneDataMgr.Instance.isSellMode)
			scrollContent.TryListUpdate(_runeDataList.Count, false);
	}

	/// <summary>
	/// Leaving sell mode drops the picks.
	/// </summary>
	void OnChangedSellMode(bool _is_sell_mode)
	{
		if (!_is_sell_mode)
			RuneDataMgr.Instance.ClearCheckRune();

		// In either direction the single selection mark is dropped, and the rows are redrawn for
		// the new mode.
		SetActiveCheck(false);
		_selectRuneSlot = null;
		if (null != scrollContent)
			scrollContent.TryListUpdate(_runeDataList.Count, false);
	}

	/// <summary>
	/// The tooltip's check mark goes once the tooltip closes.
	/// </summary>
	void OnClosedSubWindow(SubWindowType _type)
	{
		// In sell mode the marks belong to the sale picks, so they stay.
		if (SubWindowType.runeTooltip == _type && !RuneDataMgr.Instance.isSellMode)
		{
			SetActiveCheck(false);
			_selectRuneSlot = null;
		}
	}

	void OnDisable()
	{
		Clear();

		UIMgr.eventClosedSubWindow          -= OnClosedSubWindow;
		TouchSlotUI.eventClick              -= OnClickRuneSlot;
		RuneDataMgr.eventEnhanceRune        -= OnEnhanceRune;
		RuneDataMgr.eventSellRuneList       -= OnSellRuneList;
		RuneDataMgr.eventSellRune           -= OnSellRune;
		RuneDataMgr.eventEquipRune          -= OnEquipRune;
		RuneDataMgr.eventUnequipRune        -= OnUnequipRune;
		RuneDataMgr.eventChangedSellMode    -= OnChangedSellMode;
		RuneDataMgr.eventChangedSelectRuneData -= OnChangedSelectRuneData;
		RuneDataMgr.eventChangedSelectSellRuneData -= OnChangedSeledtSellRuneData;
	}
}
