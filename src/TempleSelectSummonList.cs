/*
 * Lists the selector items held for the temple category, lets one be picked, and summons with it.
 * InitList keeps only items with a count of at least 1 and shows a note when none remain. A touch
 * on one of this list's rows stores its item id, redraws so only that row is marked, and opens the
 * info panel. The panel's summon button calls OnClickSelectSummon, which looks the item up again
 * by id before asking TempleMgr.
 */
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
    /// <summary>
    /// Item id of the picked row; 0 means none.
    /// </summary>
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
            // The mark follows the item id, so it stays on the right item when rows are recycled.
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

    public void CheckItemCount(List<ItemInfo> _itemList, out List<ItemInfo> _items)
    {
        // Always produces a new list, empty for null input. Items with a count below 1 are
        // dropped, e.g. counts 2, 0, 1 keep two items.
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

    /// <summary>
    /// The selector items held (hero or accessory selectors); a note tells when there are none.
    /// </summary>
    private void InitList()
    {
        // The accessory category lists accessory selectors; every other category lists hero
        // selectors.
        List<ItemInfo> items = ItemInfoMgr.Instance.GetItemInfoList(TempleCategoryType.Accessory == _curCategoryType ? GDE_ItemType.AccessorySelect : GDE_ItemType.ActorSelect);
        CheckItemCount(items, out _itemList);

        if (null != _notenoughText)
            UIMgr.SetActive(_notenoughText.gameObject, _itemList.Count <= 0);

        if (null != _templeScrollContent)
            _templeScrollContent.TryListUpdate(_itemList.Count, false);
    }

    /// <summary>
    /// Touching a selector row picks it and shows its hero; a summonable pick can then be summoned.
    /// </summary>
    private void OnTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
    {
        TempleItem item = (null != _slot_ui) ? _slot_ui.GetComponent<TempleItem>() : null;
        // The click event is static and shared. Touches on other slots, on rows without an item,
        // or on rows outside this scroll are ignored.
        if (null == item || null == item.curItemData || null == _templeScrollContent || _templeScrollContent.GetInstanceObjectIndex(item.gameObject) < 0)
            return;

        selectItemID = item.curItemData.item_script.ID;
        _templeScrollContent.TryListUpdate();

        if (null != selectActorInfo)
            selectActorInfo.init(item);
    }

    /// <summary>
    /// The summon button of the info panel.
    /// </summary>
    public void OnClickSelectSummon()
    {
        // Looked up by id in the current list. If the item is gone after a rebuild, Find gives
        // null and CanSummonActor refuses it.
        ItemInfo item = _itemList.Find(info => info.item_script.ID == selectItemID);
        // Same count rule as the panel button: the count held must reach Param2.
        if (CanSummonActor(item))
            TempleMgr.Instance.TryItemSummon(selectItemID);
    }
}
