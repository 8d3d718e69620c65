/*
 * Lists the held accessories that can serve as enhance materials for the selected accessory,
 * sorted by level or grade in either direction, and checks the ones the enhance panel has picked.
 * Init subscribes to the sort dropdown and builds the list, and Release unsubscribes. Each sort
 * type change or direction toggle rebuilds the list from AccessoryDataMgr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class ActorAccessoryEnhanceWindow_SelectList : MonoBehaviour
{
    [Serializable]
    enum SortType
    {
        Level,
        Grade,
    }

    public ScrollContent_AccessoryCardSlotUI scrollContent;
    public DropDownMenuUI sortDropdownUI;
    public RotationArrowUpDown rotationArrow;
    List<AccessoryData> _enhanceaccessoryMaterial = new List<AccessoryData>();
    private bool _isSortUp;
    private SortType _sortType;

    public void Init()
    {
        sortDropdownUI.eventClickBtn += OnChangedSortType;
        InitDataList();
    }

    /// <summary>
    /// The held accessories that can feed the picked one (not worn, not itself), by level or by
    /// grade, up or down.
    /// </summary>
    void OnInitAccssoryDataMaterial(SortType _sort_type, bool _is_sort_up)
    {
        AccessoryData target = AccessoryDataMgr.Instance.selectAccessoryData;
        // Entries without a script are left out because the sort below reads AccessoryScript.
        _enhanceaccessoryMaterial = AccessoryDataMgr.Instance.GetAccessoryList(0).Where(data => data != target && !data.IsEquipped && null != data.AccessoryScript).ToList();

        Comparison<AccessoryData> compare = (SortType.Grade == _sort_type)
            ? (Comparison<AccessoryData>)((left, right) => left.AccessoryScript.AccGrade.CompareTo(right.AccessoryScript.AccGrade))
            : ((left, right) => left.enchantLevel.CompareTo(right.enchantLevel));
        // Ties on level or grade fall back to ascending serial id in both directions; two level 3
        // items with serials 7 and 9 always list 7 first.
        _enhanceaccessoryMaterial.Sort((left, right) =>
        {
            int result = _is_sort_up ? compare(left, right) : compare(right, left);
            return (0 != result) ? result : left.AccessorySerialID.CompareTo(right.AccessorySerialID);
        });

        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateMaterialItem;
            ListHasUpdate();
        }
    }

    List<AccessoryData> _pickedMaterials = new List<AccessoryData>();

    /// <summary>
    /// The materials picked in the enhance panel show checked.
    /// </summary>
    public void SetMaterial(List<AccessoryData> _materials)
    {
        // Stored as a copy, so later edits to the enhance panel's own list need a new call here.
        _pickedMaterials = new List<AccessoryData>(_materials);
        if (null != scrollContent)
            scrollContent.TryListUpdate(_enhanceaccessoryMaterial.Count, false);
    }

    void OnScrollUpdateMaterialItem(int _item_index, AccessoryCardSlotUI _instance)
    {
        if (null != _instance && 0 <= _item_index && _item_index < _enhanceaccessoryMaterial.Count)
        {
            _instance.Init(_enhanceaccessoryMaterial[_item_index]);
            _instance.Select(_pickedMaterials.Contains(_enhanceaccessoryMaterial[_item_index]));
        }
    }

    public void Release()
    {
        sortDropdownUI.eventClickBtn -= OnChangedSortType;
    }

    void InitDataList()
    {
        OnInitAccssoryDataMaterial(_sortType, _isSortUp);
    }

    public void OnClickSortUpDown()
    {
        // The direction only flips when the arrow is assigned, but the list is rebuilt either way.
        if (null != rotationArrow)
        {
            _isSortUp = !_isSortUp;
            rotationArrow.SetRotationArrow();
        }
        OnInitAccssoryDataMaterial(_sortType, _isSortUp);
    }

    public void ListHasUpdate()
    {
        //다시 ui정보를 갱신하시오 
        scrollContent.TryListUpdate(_enhanceaccessoryMaterial.Count);
    }

    void OnChangedSortType(int _index)
    {
        // Dropdown index 0 is level and 1 is grade; any other index keeps the current sort type.
        switch (_index)
        {
            case 0:
                _sortType = SortType.Level;
                break;
            case 1:
                _sortType = SortType.Grade;
                break;
        }
        OnInitAccssoryDataMaterial(_sortType, _isSortUp);
    }
}
