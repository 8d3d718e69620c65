/*
 * Shows every hero the combine sheet can produce as a card list, and opens the combine panel for a
 * touched card. The list is rebuilt from the sheet on enable. selectActorID carries the touched
 * hero across scroll redraws so the matching card shows a check. It is cleared back to 0 on
 * disable, which also hides the panel. Clicks arrive through the static TouchSlotUI event, which
 * is subscribed only while the list is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public partial class TempleActorCombineList : MonoBehaviour {

	public TempleSubActorCombine subActorCombine;

	public TempleCategoryType _curCategoryType;

	public ScrollRect TempleScrollRect;

	private ScrollContent_ActorCardSlotUI _templeActorCardSlotContent;

	/// <summary>
	/// Result hero id of the touched combine row; 0 means nothing is selected.
	/// </summary>
	private int selectActorID;

	List<GDS_ClientDefine.GDS_ActorCombine> _actroCombineDataList = new List<GDS_ClientDefine.GDS_ActorCombine>();
	private void Awake()
	{
		if (null != TempleScrollRect)
		{
			_templeActorCardSlotContent = TempleScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>();
			if (null != _templeActorCardSlotContent)
			{
				_templeActorCardSlotContent.eventItemUpdate = OnScrollUpdateTempleListItem;
			}
		}
	}

    private void OnScrollUpdateTempleListItem(int _item_index, ActorCardSlotUI _instance)
    {
		if (_item_index >= 0 && _item_index < _actroCombineDataList.Count) 
		{
			var actor = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_actroCombineDataList[_item_index].ResultActor);
			_instance.Init(actor, 1, 0, 0, 0, 0, false);
			// The check follows the card's hero id rather than the row index, so it stays on the
			// right card when rows are recycled.
			bool checkPartner = (selectActorID != 0) && (selectActorID == _instance.slotData.actorID);
			_instance.SetCheck(checkPartner);
		}
    }
    private void OnEnable()
    {
        InitList();
        _templeActorCardSlotContent.TryListUpdate();
        TouchSlotUI.eventClick += OnTouchSlot;
    }

    private void OnDisable()
    {
        SelectClear();
        TouchSlotUI.eventClick -= OnTouchSlot;

		if (null != subActorCombine && subActorCombine.gameObject.activeSelf)
		{
			subActorCombine.gameObject.SetActive(false);
		}
    }

    public void SelectClear()
    {
        selectActorID = 0;
        _templeActorCardSlotContent.TryListUpdate();
    }

    /// <summary>
    /// Every hero the combine sheet can make, in id order.
    /// </summary>
    private void InitList()
    {
        // The values are copied into a new list before sorting. Sorting by id gives the same order
        // whatever order the reader returns them in.
        _actroCombineDataList = new List<GDS_ClientDefine.GDS_ActorCombine>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ActorCombineMgr>().DataList.Values);
        _actroCombineDataList.Sort((GDS_ClientDefine.GDS_ActorCombine _left, GDS_ClientDefine.GDS_ActorCombine _right) => _left.ID.CompareTo(_right.ID));

        if (null != _templeActorCardSlotContent)
            _templeActorCardSlotContent.TryListUpdate(_actroCombineDataList.Count);
    }

    /// <summary>
    /// Touching a result hero of the list opens its combine panel.
    /// </summary>
    private void OnTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
    {
        if (null == _slot_ui || null == _templeActorCardSlotContent)
            return;

        // The click event is shared by every slot on screen. A negative index is taken as the slot
        // not being a row of this list, so touches elsewhere are ignored.
        int index = _templeActorCardSlotContent.GetInstanceObjectIndex(_slot_ui.gameObject);
        ActorCardSlotUI card = _slot_ui.GetComponent<ActorCardSlotUI>();
        if (index < 0 || null == card)
            return;

        // Matched by result hero. If several rows give the same hero, the one with the lowest id
        // is used, because the list is sorted by id.
        GDS_ClientDefine.GDS_ActorCombine combine = _actroCombineDataList.Find(data => data.ResultActor == card.slotData.actorID);
        if (null == combine)
            return;

        selectActorID = combine.ResultActor;
        // Redraws the visible rows so the previous check is removed and the new one appears.
        _templeActorCardSlotContent.TryListUpdate();

        if (null != subActorCombine)
        {
            subActorCombine.gameObject.SetActive(true);
            subActorCombine.Init(combine);
        }
    }
}
