using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GDS_ClientDefine;
public partial class TempleSelectSummonList : MonoBehaviour
{
    public TempleCategoryType _curCategoryType;

    public LocalizeString _notenoughText;

    public ScrollRect TempleScrollRect;

    public TempleSelectActorInfo selectActorInfo;
    private int selectItemID;

    private ScrollContent_TempleItem _templeScrollContent;
    private List<ItemInfo> _itemList = new List<ItemInfo>();
    private void Awake()
    {
        if (null != TempleScrollRect)
        {
            _templeScrollContent = TempleScrollRect.content.GetComponent<ScrollContent_TempleItem>();
            if (null != _templeScrollContent)
            {
                _templeScrollContent.eventItemUpdate = OnScrollUpdateTempleListItem;
            }
        }
    }

    private void OnScrollUpdateTempleListItem(int _item_index, TempleItem _instance)
    {
        if (null != _itemList && 0 <= _item_index && _item_index < _itemList.Count)
        {
            _instance.SetData(_itemList[_item_index]);
            // Only the row whose item ID matches the pick is highlighted; an ID of 0 means nothing
            // is picked.
            bool checkItem = (selectItemID != 0) && (selectItemID == _instance.curItemData.item_script.ID);
            _instance.SetSelect(checkItem);

        }
    }

    private void OnEnable()
    {
        InitList();
        if (null != _templeScrollContent) 
        {
            _templeScrollContent.TryListUpdate();
        }
        TouchSlotUI.eventClick += OnTouchSlot;
    }

    /// <summary>
    /// The pick is reset only when an info panel is assigned.
    /// </summary>
    private void OnDisable()
    {
        if (null != selectActorInfo)
        {
            selectItemID = 0;
            selectActorInfo.Close();
        }
        TouchSlotUI.eventClick -= OnTouchSlot;
    }

    private bool CanSummonActor(ItemInfo _item)
    {
        if (_item != null && _item.ItemCount >= _item.item_script.Param2)
            return true;
        return false;
    }

    /// <summary>
    /// Keeps only items with a count of at least 1. A null input gives an empty list, never null.
    /// </summary>
    public void CheckItemCount(List<ItemInfo> _itemList, out List<ItemInfo> _items)
    {
        _items = new List<ItemInfo>();
        if (null != _itemList)
        {
            foreach (ItemInfo i in _itemList)
            {
                if (i.ItemCount >= 1)
                {
                    _items.Add(i);
                }
            }
        }
    }

}
