/*
 * Builds the hero summon list for one temple category, choosing its sources from _curCategoryType.
 * The fragment summon category lists only the fragment items held. Any other category lists the
 * hero summon items held, followed by the single and multiple hero gacha goods. Rows are rebuilt
 * on enable and whenever TempleMgr signals a summon list update. The scroll callback fills each
 * visible TempleItem from its row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;



public partial class TempleActorSummonList : MonoBehaviour {

	/// <summary>
	/// Read in InitList at each rebuild, so a change takes effect on the next enable or update
	/// event.
	/// </summary>
	public TempleCategoryType _curCategoryType;

	public ScrollRect TempleScrollRect;

	private ScrollContent_TempleItem _templeScrollContent;
	private List<GDS_ClientDefine.GDS_Shop> _summonList;
	private List<ItemInfo> _itemList = new List<ItemInfo>();
	private List<TempleSummonData> _actorSummonDataList = new List<TempleSummonData>();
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
        if (0 <= _item_index && _item_index < _actorSummonDataList.Count)
        {
            _instance.SetData(_actorSummonDataList[_item_index]);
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
        _itemList = (TempleCategoryType.ActorFragmentSummon == _curCategoryType) ? ItemInfoMgr.Instance.GetItemInfoList(GDE_ItemType.ActorSummonFragment) : ItemInfoMgr.Instance.GetItemInfoList(GDE_ItemType.ActorSummon);
        // The two goods types are merged and ordered by id, so single and multiple gacha goods
        // interleave by id rather than by type. For example, ids 12 single, 10 multiple and 11
        // single come out as 10, 11, 12.
        _summonList = (TempleCategoryType.ActorFragmentSummon == _curCategoryType) ? new List<GDS_ClientDefine.GDS_Shop>()
            : ShopMgr.GetGoodsTypeList(GDE_ShopGoodsType.GachaActor).Concat(ShopMgr.GetGoodsTypeList(GDE_ShopGoodsType.GachaMultipleActor)).OrderBy(script => script.ID).ToList();
        _actorSummonDataList.Clear();
        for (int i = 0; i < _itemList.Count; ++i)
            _actorSummonDataList.Add(new TempleSummonData() { summon_Iteminfo = _itemList[i] });
        // Goods rows follow the item rows, so a goods row's index is the item count plus its
        // position among the goods.
        for (int i = 0; i < _summonList.Count; ++i)
            _actorSummonDataList.Add(new TempleSummonData() { summon_ShopScript = _summonList[i] });

        if (null != _templeScrollContent)
            _templeScrollContent.TryListUpdate(_actorSummonDataList.Count, false);
    }
}
