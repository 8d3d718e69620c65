/*
 * Sub window showing, on a fixed set of cards, the heroes a special summon can give. On open, the
 * static UpdateList flag picks which container and which card list are used. Init sorts the summon
 * group sheet and fills the cards in order. Closing resets the flag, so each opening shows the
 * full list unless the flag is set again. Touching one of this window's cards opens the hero
 * tooltip.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public partial class TempleSpecialSummonList : SubWindow
{
    public static bool UpdateList = false; //true 변경된 카드만 보여주기

    public GameObject summonListObject;
    public GameObject updateListObject;

    public List<ActorCardSlotUI> specialSummonList;
    public List<ActorCardSlotUI> updateSummonList;
    protected override SubWindowType GetWindowType() { return SubWindowType.specialScrollActorList; }
    protected override void InitWindow()
    {
       
    }
    protected override IEnumerator OnProcess_Open()
    {
         
        SetActiveList();
        Init();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        UpdateList = false;
        yield return null;
    }

    private void SetActiveList()
    {
        if(null != summonListObject)
        {
            // The two containers are shown one at a time; the update container shows only when
            // UpdateList is true.
            UIMgr.SetActive(summonListObject, !UpdateList);
        }
        if (null != updateListObject)
        {
            UIMgr.SetActive(updateListObject, UpdateList);
        }
    }
    private void OnEnable()
    {
        TouchSlotUI.eventClick += OnTouchSlot;
    }

    private void OnDisable()
    {
        TouchSlotUI.eventClick -= OnTouchSlot;
    }

    private List<GDS_ClientDefine.GDS_SummonActorGroup> _summonActorList = new List<GDS_ClientDefine.GDS_SummonActorGroup>();

    /// <summary>
    /// The heroes a special summon can give, best grade first, one card each.
    /// </summary>
    private void Init()
    {
        _summonActorList = new List<GDS_ClientDefine.GDS_SummonActorGroup>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_SummonActorGroupMgr>().DataList.Values);
        // Highest grade first, ties by ascending id. For example, grade 5 id 3, grade 4 id 1 and
        // grade 5 id 2 sort to id 2, id 3, id 1.
        _summonActorList.Sort((GDS_ClientDefine.GDS_SummonActorGroup _left, GDS_ClientDefine.GDS_SummonActorGroup _right) =>
        {
            int result = _right.ActorGrade.CompareTo(_left.ActorGrade);
            return (0 != result) ? result : _left.ID.CompareTo(_right.ID);
        });

        List<ActorCardSlotUI> cards = UpdateList ? updateSummonList : specialSummonList;
        // The loop runs over the cards, not the rows. With 10 cards and 7 rows the last 3 cards
        // are hidden, and a card whose hero is missing from the actor sheet is hidden too.
        for (int i = 0; null != cards && i < cards.Count; ++i)
        {
            GDS_ClientDefine.GDS_Actor actorScript = (i < _summonActorList.Count) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_summonActorList[i].Actor) : null;
            UIMgr.SetActive(cards[i].gameObject, null != actorScript);
            if (null != actorScript)
                cards[i].Init(actorScript, 1, 1);
        }
    }

    /// <summary>
    /// Touching a hero card shows its info tooltip.
    /// </summary>
    private void OnTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
    {
        ActorCardSlotUI card = (null != _slot_ui) ? _slot_ui.GetComponent<ActorCardSlotUI>() : null;
        if (null == card || null == card.slotData.actorScript)
            return;

        // The click event is static; cards that belong to neither list of this window are ignored.
        if ((null == specialSummonList || !specialSummonList.Contains(card)) && (null == updateSummonList || !updateSummonList.Contains(card)))
            return;

        // The tooltip reads its hero from static data, so that data is set before the window is
        // opened.
        SubWindow_ActorInfoTooltip.data.SetData(card.slotData.actorScript);
        UIMgr.OpenSubWindow(SubWindowType.actorTooltip);
    }
}
