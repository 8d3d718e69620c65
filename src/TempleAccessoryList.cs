/*
 * Builds the accessory summon list of the temple: the summon items held, then the shop goods sold
 * as accessory gacha. Each entry is wrapped as a TempleSummonData row for a recycling scroll
 * content. Awake hooks the row callback once. On every enable, and on every summon list update
 * from TempleMgr, InitList rebuilds the rows and tells the scroll how many there are. The callback
 * then fills each visible TempleItem by its index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;



public partial class TempleAccessoryList : MonoBehaviour {
	public ScrollRect TempleScrollRect;

	private ScrollContent_TempleItem _templeScrollContent;

	private List<GDS_ClientDefine.GDS_Shop> _accessoryList;
	public TempleCategoryType _curCategoryType = TempleCategoryType.Accessory;
	private List<ItemInfo> _itemList = new List<ItemInfo>();
	private List<TempleSummonData> _accessoryDataList = new List<TempleSummonData>();
	/// <summary>
	/// Runs once before any OnEnable, so the row callback is already in place when InitList first
	/// asks the scroll to redraw.
	/// </summary>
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
        // Rows are requested by scroll position; an index outside the current rows is ignored, so
        // a stale redraw after a rebuild does nothing.
        if(0 <= _item_index && _item_index < _accessoryDataList.Count)
        {
			_instance.SetData(_accessoryDataList[_item_index]);
		}
    }


    private void OnTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData eventData)
    {
        TempleItem item = _slot_ui.GetComponent<TempleItem>();
        if (null != item)
        {
            item.TryActorSummon();
        }
    }

    private void OnEnable()
	{
		InitList();
        // Paired with the removal in OnDisable, because the event is static and would otherwise
        // keep calling into a disabled list.
        TempleMgr.eventUpdateActorSummonList += UpdateActorSummonList;
	}
    void OnDisable()
    {
        TempleMgr.eventUpdateActorSummonList -= UpdateActorSummonList;

    }

    private void UpdateActorSummonList()
    {
        InitList();
    }

    /// <summary>
    /// Summon items held first, then the temple's shop goods of this category.
    /// </summary>
    private void InitList()
    {
        _itemList = ItemInfoMgr.Instance.GetItemInfoList(GDE_ItemType.AccessorySummon, GDE_ItemType.AccessorySummonFragment);
        _accessoryList = ShopMgr.GetGoodsTypeList(GDE_ShopGoodsType.GachaAccessory);
        // Rows are cleared and rebuilt, not patched. Items come before goods, so with 2 items and
        // 3 goods there are 5 rows and row 2 is the first goods.
        _accessoryDataList.Clear();
        for (int i = 0; i < _itemList.Count; ++i)
            _accessoryDataList.Add(new TempleSummonData() { summon_Iteminfo = _itemList[i] });
        for (int i = 0; i < _accessoryList.Count; ++i)
            _accessoryDataList.Add(new TempleSummonData() { summon_ShopScript = _accessoryList[i] });

        if (null != _templeScrollContent)
            _templeScrollContent.TryListUpdate(_accessoryDataList.Count, false);
    }
}
