/*
 * Switches a tab group among three scroll lists: top rankings, match records and grade rewards.
 * Awake finds each list's scroll content and gives it an item callback, which fills an item from
 * the handler's list or the grade table at that index. On enable it listens to the handler's list
 * events and to tab clicks, then applies the selected tab. ApplyList records the current tab,
 * draws it from data already held and, for rankings and records, requests fresh data. A list event
 * only redraws when its tab is the current one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TeamArenaRankListGroupUI : MonoBehaviour
{
    public ToggleGroupUI tapToggleGroup;
    public ScrollRect rankScrollRect;
    public ScrollRect recordScrollRect;
    public ScrollRect rewardScrollRect;
    public GameObject emptyTextObject;
    //----------------------------------------------------------------
    private ScrollContent_ArenaRankListItem rankScrollContent;
    private ScrollContent_ArenaRecordListItem recordScrollContent;
    private ScrollContent_ArenaRewardListItem rewardScrollContent;
    /// <summary>
    /// Starts as None, so no list event draws anything until a tab is applied.
    /// </summary>
    private TeamArenaScrollListType _curListType = TeamArenaScrollListType.None;
    //----------------------------------------------------------------
    private void Awake()
    {
        if (null != rankScrollRect)
        {
            rankScrollContent = rankScrollRect.content.GetComponent<ScrollContent_ArenaRankListItem>();
            if (null != rankScrollContent)
            {
                // The content calls this with an item index and the item to fill; the same pattern
                // is used for records and rewards.
                rankScrollContent.eventItemUpdate = UpdateRankingListItem;
            }
        }
        if (null != recordScrollRect)
        {
            recordScrollContent = recordScrollRect.content.GetComponent<ScrollContent_ArenaRecordListItem>();
            if (null != recordScrollContent)
            {
                recordScrollContent.eventItemUpdate = UpdateRecordListItem;
            }
        }
        if (null != rewardScrollRect)
        {
            rewardScrollContent = rewardScrollRect.content.GetComponent<ScrollContent_ArenaRewardListItem>();
            if (null != rewardScrollContent)
            {
                rewardScrollContent.eventItemUpdate = UpdateRewardListItem;
            }
        }
    }

    private void OnEnable()
    {
        BattleHandle_TeamArena.eventTopRankingList += UpdateTopRankList;
        BattleHandle_TeamArena.eventRecordList += UpdateRecordList;
        ToggleGroupUI.eventClickToggle += OnChangedToggleIndex;
        if (null != tapToggleGroup)
        {
            // A valid selected tab is reapplied as if clicked from tab 0, so the list redraws each
            // time the panel is enabled.
            if (IsValidTapIndex(tapToggleGroup.selectedIndex))
            {
                OnChangedToggleIndex(0, tapToggleGroup.selectedIndex, tapToggleGroup);
            }
            else
            {
                // Otherwise the group is reset to tab 0.
                tapToggleGroup.SetDefaultToggleIndex(0);
            }
        }
    }

    private void OnDisable()
    {
        BattleHandle_TeamArena.eventTopRankingList -= UpdateTopRankList;
        BattleHandle_TeamArena.eventRecordList -= UpdateRecordList;
        ToggleGroupUI.eventClickToggle -= OnChangedToggleIndex;
    }

    private void OnChangedToggleIndex(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
        // The click event is static and shared by every ToggleGroupUI, so clicks from other groups
        // are filtered out by reference.
        if (_groupUI == tapToggleGroup && IsValidTapIndex(_cur_index))
        {
            ApplyList((TeamArenaScrollListType)_cur_index);
        }
    }

    private bool IsValidTapIndex(int _tap_index)
    {
        // Tab indexes are cast straight to TeamArenaScrollListType, so the toggle order must match
        // the enum order; indexes below 0 or at End and above are rejected.
        return 0 <= _tap_index && _tap_index < (int)TeamArenaScrollListType.End;
    }

    private void UpdateTopRankList(List<ArenaRankingListData> _list)
    {
        if (TeamArenaScrollListType.TopRank != _curListType)
            return;

        ShowScrollList(TeamArenaScrollListType.TopRank);
        rankScrollContent.TryListUpdate(_list.Count);
        // The ranking tab hides the empty text even when its list has no rows.
        UIMgr.SetActive(emptyTextObject, false);
    }

    private void UpdateRecordList(List<ArenaRecordListData> _list)
    {
        if (TeamArenaScrollListType.Record != _curListType)
            return;

        ShowScrollList(TeamArenaScrollListType.Record);
        recordScrollContent.TryListUpdate(_list.Count);
        if (null != emptyTextObject)
        {
            // Only the record tab shows the empty text, and only when its list has zero rows.
            bool isActive = (0 == _list.Count);
            UIMgr.SetActive(emptyTextObject, isActive);
        }
    }

    private void UpdateRewardList(int _count)
    {
        if (TeamArenaScrollListType.Reward != _curListType)
            return;

        ShowScrollList(TeamArenaScrollListType.Reward);
        // The reward count is the grade table's row count, passed in by ApplyList.
        rewardScrollContent.TryListUpdate(_count);
        UIMgr.SetActive(emptyTextObject, false);
    }

    private void ShowScrollList(TeamArenaScrollListType _type)
    {
        // Walks every type from TopRank up to End, turning on only the view for _type and turning
        // the others off.
        for (TeamArenaScrollListType index = TeamArenaScrollListType.TopRank; index < TeamArenaScrollListType.End; ++index)
        {
            SetVisible_ScrollView(index, index == _type);
        }
    }

    private void SetVisible_ScrollView(TeamArenaScrollListType _type, bool _is_on)
    {
        ScrollRect scroll_view = GetScrollView(_type);
        if (null != scroll_view)
        {
            scroll_view.gameObject.SetActive(_is_on);
        }
    }

    private ScrollRect GetScrollView(TeamArenaScrollListType _type)
    {
        switch (_type)
        {
            case TeamArenaScrollListType.TopRank: return rankScrollRect;
            case TeamArenaScrollListType.Record: return recordScrollRect;
            case TeamArenaScrollListType.Reward: return rewardScrollRect;
        }
        // None and any other value have no scroll view, so SetVisible_ScrollView does nothing for
        // them.
        return null;
    }

    //----------------------------------------------------
    /// <summary>
    /// 탭의 목록을 보인다: 순위와 기록은 지금 가진 목록을 보이고 새로 묻는다, 보상은 계급 표.
    /// </summary>
    private void ApplyList(TeamArenaScrollListType _type)
    {
        // Set before drawing, because the Update methods return early unless their type is the
        // current one.
        _curListType = _type;
        switch (_type)
        {
            case TeamArenaScrollListType.TopRank:
                // Shows the cached ranking list, then requests the current season's list;
                // UpdateTopRankList redraws when eventTopRankingList fires.
                UpdateTopRankList(((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).topRankingList);
                ArenaDataMgr.Instance.TryRankingList(GDE_MapType.TeamArena, ArenaSeasonType.Current);
                break;
            case TeamArenaScrollListType.Record:
                // Shows the cached records, then requests the history list; UpdateRecordList
                // redraws on eventRecordList.
                UpdateRecordList(((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).recordList);
                ArenaDataMgr.Instance.TryHistoryList(GDE_MapType.TeamArena);
                break;
            case TeamArenaScrollListType.Reward:
                // Rewards come from the local grade table, so nothing is requested.
                UpdateRewardList(GetGradeList().Count);
                break;
        }
    }

    private void UpdateRankingListItem(int _item_index, ArenaRankListItem _instance)
    {
        // The handler's list is read at each callback rather than kept here; an index outside the
        // list leaves the item as it was.
        List<ArenaRankingListData> list = ((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).topRankingList;
        if (0 <= _item_index && _item_index < list.Count)
            _instance.Init(list[_item_index]);
    }

    private void UpdateRecordListItem(int _item_index, ArenaRecordListItem _instance)
    {
        List<ArenaRecordListData> list = ((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).recordList;
        if (0 <= _item_index && _item_index < list.Count)
            _instance.Init(list[_item_index]);
    }

    private void UpdateRewardListItem(int _item_index, ArenaRewardListItem _instance)
    {
        // The grade list is rebuilt and sorted on every item callback.
        List<GDS_ClientDefine.GDS_TeamArenaGrade> list = GetGradeList();
        if (0 <= _item_index && _item_index < list.Count)
            _instance.Init(list[_item_index]);
    }

    /// <summary>
    /// 계급 표의 줄들, ID 순.
    /// </summary>
    private static List<GDS_ClientDefine.GDS_TeamArenaGrade> GetGradeList()
    {
        // The sheet's values are copied into a new list, so sorting leaves the sheet unchanged.
        // The ID sort gives reward item n a fixed grade row.
        List<GDS_ClientDefine.GDS_TeamArenaGrade> list = new List<GDS_ClientDefine.GDS_TeamArenaGrade>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_TeamArenaGradeMgr>().DataList.Values);
        list.Sort((x, y) => x.ID.CompareTo(y.ID));
        return list;
    }
}
