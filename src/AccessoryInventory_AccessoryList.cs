/*
 * Shows the accessories of one set in a scrolling list, with the set's icon, its 2, 3 and 4 piece
 * option texts and a count, and lets the player highlight one slot. UpdateAccessoryDataList fills
 * _accessoryDataList from AccessoryDataMgr and redraws. OnEnable subscribes to the manager's
 * enhance, sell, equip, promote, sell mode and selection events so the list rebuilds after each
 * change, and OnDisable removes the same handlers. The scroll view calls
 * OnScrollUpdateAccessoryListItem for each visible slot, which reads the list by index.
 * _selectAccessorySlot remembers the highlighted slot instance so its check mark can be turned off
 * before another is lit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class AccessoryInventory_AccessoryList : MonoBehaviour
{
    public UIAssetIcon accessoryImage;
    public LocalizeString accessory2SetOptionText;
    public LocalizeString accessory3SetOptionText;
    public LocalizeString accessory4SetOptionText;
    public Text accessoryCountText;
    public ScrollContent_AccessorySlotUI scrollContent;
    public GameObject accessoryDismantleObject;
    public Button makeButton;
    public Button dismantleButton;
    public Transform skillGroupTransform;

    /// <summary>
    /// The set shown now; OnUnequipAccessory compares against it so that unequipping from another
    /// set leaves this list alone.
    /// </summary>
    private int _accessorySetID;

    /// <summary>
    /// Set in Awake to the great-grandparent transform, so this object needs at least three
    /// ancestors or Awake throws.
    /// </summary>
    private Transform _runeInvneParentTransform;
    /// <summary>
    /// The slot instance, not the data, whose check image is lit; it is null when nothing is
    /// highlighted or after a sell mode change.
    /// </summary>
    private AccessorySlotUI _selectAccessorySlot;

    /// <summary>
    /// 맵 데이터에 셋아이디를 가진 악세서리 리스트 
    /// </summary>
    List<AccessoryData> _accessoryDataList = new List<AccessoryData>();

    public void OnOpenAccessoryMake()
    {

    }


    /// <summary>
    /// Sorts the list in place with the comparer from AccessoryDataComparer, then sizes the scroll
    /// view to one item per accessory.
    /// </summary>
    void UpdateSortList()
    {
        _accessoryDataList.Sort(AccessoryDataComparer.GetType());
        scrollContent.TryListUpdate(_accessoryDataList.Count);
    }

    void OnEnhanceAccessory(AccessoryData _accessory_data)
    {
        if (null != _accessory_data && null != _accessory_data.AccessoryScript)
        {
            UpdateAccessoryDataList(_accessory_data.AccessoryScript.AccSet);
            UpdateSortList();
        }
    }

    /// <summary>
    /// A set id of zero or less skips the rebuild.
    /// </summary>
    void OnSellAccessoryList(int _accessory_set_id)
    {
        if(0 < _accessory_set_id)
        {
            UpdateAccessoryDataList(_accessory_set_id);
        }
    }

    void OnSellAccessory(int _accessory_set_id)
    {
        UpdateAccessoryDataList(_accessory_set_id);
    }

    /// <summary>
    /// There is no null check here, unlike the enhance and equip handlers, so the event must pass
    /// an accessory with a script.
    /// </summary>
    void OnPromoteccessory(AccessoryData accessoryData)
    {
        UpdateAccessoryDataList(accessoryData.AccessoryScript.AccSet);
    }

    /// <summary>
    /// Equipping always switches the list to the equipped accessory's set, even if another set was
    /// shown.
    /// </summary>
    void OnEquipAccessory(AccessoryData _accessory_data, ActorData _actor_data)
    {
        if (null != _accessory_data )
        {
            UpdateAccessoryDataList(_accessory_data.AccessoryScript.AccSet);
        }
    }

    /// <summary>
    /// Only rebuilds when the unequipped accessory belongs to the set shown now.
    /// </summary>
    void OnUnequipAccessory(AccessoryData _accessory_data, ActorData _actor_data)
    {
        if (null != _accessory_data && _accessory_data.AccessoryScript.AccSet == _accessorySetID)
        {
            UpdateAccessoryDataList(_accessory_data.AccessoryScript.AccSet);
        }
    }

    /// <summary>
    /// Equipped accessories are never highlighted. An accessory not in the current list (index -1)
    /// leaves the old highlight as it is. The old slot's check is cleared before the new instance
    /// is stored.
    /// </summary>
    void OnChangedSelectAccessoryData(AccessoryData _accessory_data)
    {
        if (null != _accessory_data && !_accessory_data.IsEquipped)
        {
            int _index = GetIndex(_accessory_data.AccessorySerialID);
            if (0 <= _index)
            {
                SetActiveCheck(false);
                _selectAccessorySlot = scrollContent.GetInstance(_index);
                SetActiveCheck(true);
            }
        }
    }

    void OnChangedSeledtSellAccessoryData(AccessoryData _accessory_data)
    {
        if(null != _accessory_data && !_accessory_data.IsEquipped)
        {
            int _index = GetIndex(_accessory_data.AccessorySerialID);
            if(0 <= _index)
            {
                SetActiveCheck(false);
                _selectAccessorySlot = scrollContent.GetInstance(_index);
                SetActiveCheck(true);
            }
        }
    }

    void SetActiveCheck(bool _active)
    {
        if(null != _selectAccessorySlot)
        {
            _selectAccessorySlot.SetActiveCheckImage(_active);
        }
    }

    /// <summary>
    /// Returns the position in _accessoryDataList of the accessory with this serial id, or -1 when
    /// the list is empty or has no match.
    /// </summary>
    int GetIndex(UInt64 _serial_id)
    {
        if (null != _accessoryDataList && 0 < _accessoryDataList.Count)
        {
            return _accessoryDataList.FindIndex((AccessoryData _accessory_data) =>
            {
                return null != _accessory_data && _serial_id == _accessory_data.AccessorySerialID;
            });
        }
        return -1;
    }

    void SetActiveButton(bool _interactable)
    {
        if(null != makeButton)
        {
            makeButton.interactable = _interactable;
        }
        if(null != dismantleButton)
        {
            dismantleButton.interactable = _interactable;
        }
    }

    void Clear()
    {
        if(null != accessoryImage)
        {
            accessoryImage.UnloadImage();
        }
        SetActiveButton(true);
    }

    /// <summary>
    /// Resets the scroll selection to the first item, then subscribes; each += here has a matching
    /// -= in OnDisable, so handlers do not stack across enable cycles.
    /// </summary>
    void OnEnable()
    {
        if(null != scrollContent)
        {
            scrollContent.SelectedItemIndex(0);
        }
        UIMgr.eventClosedSubWindow += OnClosedSubWindow;
        TouchSlotUI.eventClick += OnClickAccessorySlot;

        AccessoryDataMgr.eventEnhanceAccessory += OnEnhanceAccessory;
        AccessoryDataMgr.eventSellAccessoryList += OnSellAccessoryList;
        AccessoryDataMgr.eventSellAccessory += OnSellAccessory;
        AccessoryDataMgr.eventEquipAccessory += OnEquipAccessory;
        AccessoryDataMgr.eventUnequipAccessory += OnUnequipAccessory;
        AccessoryDataMgr.eventChangedSellMode += OnChangedSellMode;
        AccessoryDataMgr.eventPromoteAccessory += OnPromoteccessory;

        AccessoryDataMgr.eventChangedSelectAccessoryData += OnChangedSelectAccessoryData;
        AccessoryDataMgr.eventChangedSelectSellAccessoryData += OnChangedSeledtSellAccessoryData;
    }

    void Awake()
    {
        if(null != scrollContent)
        {
            // A plain assignment, so it replaces any handler set earlier on this scroll view.
            scrollContent.eventItemUpdate = OnScrollUpdateAccessoryListItem;
        }

        _runeInvneParentTransform = transform.parent.parent.parent;
    }

    /// <summary>
    /// Shows the held accessories of one set (removing its new marks) with the set's options.
    /// </summary>
    public void UpdateAccessoryDataList(int _accessory_set_id)
    {
        // The list is stored first so the count text and the sort below read the new set. If the
        // sheet row is missing, the icon and option texts keep what they showed before.
        _accessorySetID = _accessory_set_id;
        _accessoryDataList = AccessoryDataMgr.Instance.GetAccessoryList(_accessory_set_id);
        AccessoryDataMgr.Instance.RemoveNewAccessorySet(_accessory_set_id);

        GDS_ClientDefine.GDS_AccessorySet setScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_AccessorySet>(_accessory_set_id);
        if (null != setScript)
        {
            if (null != accessoryImage) accessoryImage.LoadImage(setScript.IconPath);
            // Locale keys prefix the passive skill id; for example, a Set2PassiveSkill of 120
            // gives the key skill_120.
            if (null != accessory2SetOptionText) accessory2SetOptionText.SetLocaleKey("skill_" + setScript.Set2PassiveSkill);
            if (null != accessory3SetOptionText) accessory3SetOptionText.SetLocaleKey("skill_" + setScript.Set3PassiveSkill);
            if (null != accessory4SetOptionText) accessory4SetOptionText.SetLocaleKey("skill_" + setScript.Set4PassiveSkill);
        }
        if (null != accessoryCountText)
            accessoryCountText.text = _accessoryDataList.Count.ToString();

        if (null != scrollContent)
            UpdateSortList();
    }

    void OnScrollUpdateAccessoryListItem(int _item_index, AccessorySlotUI _instance)
    {
        // Indexes outside the list are ignored.
        if (null == _instance || _item_index < 0 || _accessoryDataList.Count <= _item_index)
            return;

        AccessoryData data = _accessoryDataList[_item_index];
        _instance.Init(data);
        // The check mark shows when the accessory is checked for sale, or when this instance is
        // the highlighted slot and sell mode is off.
        UIMgr.SetActive(_instance.checkObject, data.IsCheck || (_selectAccessorySlot == _instance && !AccessoryDataMgr.Instance.isSellMode));
        UIMgr.SetActive(_instance.newImageObject, AccessoryDataMgr.Instance.IsNewAccessory(data));
    }

    /// <summary>
    /// Touching an accessory of this list picks it (for the tooltip, or for the sale in sell mode).
    /// </summary>
    void OnClickAccessorySlot(TouchSlotUI _slot_ui, PointerEventData _event_data)
    {
        // TouchSlotUI.eventClick is static, so touches on any slot arrive here; only those the
        // scroll view maps to an index inside this list go on.
        if (null == _slot_ui || null == scrollContent)
            return;

        int index = scrollContent.GetInstanceObjectIndex(_slot_ui.gameObject);
        if (index < 0 || _accessoryDataList.Count <= index)
            return;

        AccessoryDataMgr.Instance.SelectAccessory(_accessoryDataList[index]);
        // In sell mode the visible slots are redrawn so their check marks follow the new
        // selection.
        if (AccessoryDataMgr.Instance.isSellMode)
            scrollContent.TryListUpdate(_accessoryDataList.Count, false);
    }

    void OnChangedSellMode(bool _is_sell_mode)
    {
        // Leaving sell mode clears every sale check. In either direction the highlight is dropped
        // and the visible slots are redrawn.
        if (!_is_sell_mode)
            AccessoryDataMgr.Instance.ClearCheckAccessory();

        SetActiveCheck(false);
        _selectAccessorySlot = null;
        if (null != scrollContent)
            scrollContent.TryListUpdate(_accessoryDataList.Count, false);
    }

    void OnClosedSubWindow(SubWindowType _type)
    {
        // Closing the accessory tooltip drops the highlight, except in sell mode, where check
        // marks come from IsCheck instead.
        if (SubWindowType.accessoryTooltip == _type && !AccessoryDataMgr.Instance.isSellMode)
        {
            SetActiveCheck(false);
            _selectAccessorySlot = null;
        }
    }

    void OnDisable()
    {
        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
        TouchSlotUI.eventClick -= OnClickAccessorySlot;

        AccessoryDataMgr.eventEnhanceAccessory -= OnEnhanceAccessory;
        AccessoryDataMgr.eventSellAccessoryList -= OnSellAccessoryList;
        AccessoryDataMgr.eventSellAccessory -= OnSellAccessory;
        AccessoryDataMgr.eventEquipAccessory -= OnEquipAccessory;
        AccessoryDataMgr.eventUnequipAccessory -= OnUnequipAccessory;
        AccessoryDataMgr.eventChangedSellMode -= OnChangedSellMode;
        AccessoryDataMgr.eventPromoteAccessory -= OnPromoteccessory;

        AccessoryDataMgr.eventChangedSelectAccessoryData -= OnChangedSelectAccessoryData;
        AccessoryDataMgr.eventChangedSelectSellAccessoryData -= OnChangedSeledtSellAccessoryData;
    }
}
