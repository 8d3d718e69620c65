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
        if (null != rotationArrow)
        {
            // The direction only flips when the arrow is assigned, but the list is re-sorted
            // either way.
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
        switch (_index)
        {
            // Dropdown indexes map to sort types by position; any other index keeps the current
            // sort.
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
