using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine;
using ProtoDefine.GameProtocol;

public partial class ArenaMinorRankListGroupUI : MonoBehaviour
{
    public ToggleGroupUI tapToggleGroup;     /**< 리스트의 Scroll view toggle 그룹 */
    public ScrollRect rankScrollRect;       /**< 리스트의 Scroll view - TOP 10 */
    public ScrollRect recordScrollRect;     /**< 리스트의 Scroll view - RECORDS */
    public ScrollRect rewardScrollRect;     /**< 리스트의 Scroll view - REWARD */
    public GameObject emptyTextObject;          /**< Scroll view list가 비었을 때 표시를 위한 메시지 */

    //----------------------------------------------------
    ScrollContent_ArenaRankListItem rankScrollContent;
    ScrollContent_ArenaRecordListItem recordScrollContent;
    ScrollContent_ArenaRewardListItem rewardScrollContent;

    //--------------------------------
    private ArenaScrollListType _curListType = ArenaScrollListType.None;

    //--------------------------------
    private void Awake()
    {
        // Each list's content must carry the matching scroll content component. Without it the
        // list gets no item callback, and its later update calls would have nothing to work on.
        if (null != rankScrollRect)
        {
            rankScrollContent = rankScrollRect.content.GetComponent<ScrollContent_ArenaRankListItem>();
            if (null != rankScrollContent)
                rankScrollContent.eventItemUpdate = UpdateRankingListItem;
        }

        if (null != recordScrollRect)
        {
            recordScrollContent = recordScrollRect.content.GetComponent<ScrollContent_ArenaRecordListItem>();
            if (null != recordScrollContent)
                recordScrollContent.eventItemUpdate = UpdateRecordListItem;
        }

        if (null != rewardScrollRect)
        {
            rewardScrollContent = rewardScrollRect.content.GetComponent<ScrollContent_ArenaRewardListItem>();
            if (null != rewardScrollContent)
                rewardScrollContent.eventItemUpdate = UpdateRewardListItem;
        }
    }

    //----------------------------------------------------
    private void OnEnable()
    {
        // The server list events are subscribed only while the panel is enabled and are removed
        // again in OnDisable.
        BattleHandle_ArenaMinor.eventTopRankingList += UpdateTopRankList;
        BattleHandle_ArenaMinor.eventRecordList += UpdateRecordList;

        ToggleGroupUI.eventClickToggle += OnChangedToggleIndex;
        if (null != tapToggleGroup)
        {
            // Redraws the tab already selected when the panel is re-enabled. An out-of-range
            // selection is reset to tab 0.
            if (IsValidTapIndex(tapToggleGroup.selectedIndex))
            {
                OnChangedToggleIndex(0, tapToggleGroup.selectedIndex, tapToggleGroup);
            }
            else
            {
                tapToggleGroup.SetDefaultToggleIndex(0);
            }
        }
    }

    //----------------------------------------------------
    private void OnDisable()
    {
        BattleHandle_ArenaMinor.eventTopRankingList -= UpdateTopRankList;
        BattleHandle_ArenaMinor.eventRecordList -= UpdateRecordList;

        ToggleGroupUI.eventClickToggle -= OnChangedToggleIndex;
    }

    //----------------------------------------------------
    /**
     * @brief 탭 버튼 상태가 바뀌었을 때 리스트를 갱신하도록 요청
     * @param _prev_index [ in ] 이전 값    
     * @param _cur_index [ in ] 현재 값    
     * @param _groupUI [ in ] 변경된 그룹의 객체
     */
    private void OnChangedToggleIndex(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
        // The tab index is cast straight to ArenaScrollListType. Tab order must therefore match
        // the enum order, ending before Max.
        if (_groupUI == tapToggleGroup && IsValidTapIndex(_cur_index))
        {
            ApplyList((ArenaScrollListType)_cur_index);
        }
    }

    //----------------------------------------------------
    /**
     * @brief 탭 버튼으로 전달 받은 int 값이 유효한지 확인
     * @param _tap_index [ in ] 탭 버튼으로 선택된 인덱스    
     */
    private bool IsValidTapIndex(int _tap_index)
    {
        return (_tap_index >= 0) && (_tap_index < (int)ArenaScrollListType.End);
    }

    //----------------------------------------------------
    /**
     * @brief Top 10 Arena 랭킹 등급 리스트 - 서버에게 온 랭킹에따라 j리스트 갱신
     * @param _list [ in ] 서버에 적용된 정보    
     */
    private void UpdateTopRankList(List<ArenaRankingListData> _list)
    {
        // A list that arrives for a tab that is not showing is ignored. It is not kept for later.
        if (_curListType != ArenaScrollListType.TopRank)
        {
            return;
        }

        ShowScrollList(ArenaScrollListType.TopRank);
        rankScrollContent.TryListUpdate(_list.Count);

        // The top rank list never shows the empty message, even when it has zero entries.
        UIMgr.SetActive(emptyTextObject, false);
    }

    //----------------------------------------------------
    /**
     * @brief Arena 최근 7해 기록 리스트 - 서버에게 온 기록에따라 리스트 갱신
     * @param _list [ in ] 서버에 적용된 정보    
     */
    private void UpdateRecordList(List<ArenaRecordListData> _list)
    {
        if (_curListType != ArenaScrollListType.Record)
        {
            return;
        }

        ShowScrollList(ArenaScrollListType.Record);
        recordScrollContent.TryListUpdate(_list.Count);

        if (null != emptyTextObject)
        {
            // Only the record list shows the empty message, and only when it has zero entries.
            bool isActive = (0 == _list.Count);
            UIMgr.SetActive(emptyTextObject, isActive);
        }
    }

    //----------------------------------------------------
    /**
     * @brief Top 10 Arena 주간 보상 리스트 - 1등 부터 10등까지 등급별 보상 리스트 갱신
     * @param _count [ in ] 리스트에 그려질 최대 갯수    
     */
    private void UpdateRewardList(int _count)
    {
        if (_curListType != ArenaScrollListType.Reward)
        {
            return;
        }

        ShowScrollList(ArenaScrollListType.Reward);

        rewardScrollContent.TryListUpdate(_count);

        UIMgr.SetActive(emptyTextObject, false);
    }

    //----------------------------------------------------
    private void ShowScrollList(ArenaScrollListType _type)
    {
        // This walks every list type from TopRank up to Max. Exactly one view ends up active, and
        // all views are hidden when the type is outside that range.
        for (ArenaScrollListType scroll_type = ArenaScrollListType.TopRank;
            scroll_type < ArenaScrollListType.End; ++scroll_type)
        {
            SetVisible_ScrollView(scroll_type, scroll_type == _type);
        }
    }

    //----------------------------------------------------
    /**
     * @brief 탭에 따른 ScrollView 활성화 유무
     * @param _type [ in ] Up : Top 10 Arena 리스트, Down : Arena 기록 리스트, per : 주간 보상 리스트   
     * @param _is_on [ in ] 활성화  
     */
    private void SetVisible_ScrollView(ArenaScrollListType _type, bool _is_on)
    {
        ScrollRect scrollView = GetScrollView(_type);
        if (null != scrollView)
        {
            scrollView.gameObject.SetActive(_is_on);
        }
    }

    //----------------------------------------------------
    private ScrollRect GetScrollView(ArenaScrollListType _type)
    {
        // Types without a case, such as None and Max, return null, and the callers skip a null
        // view.
        switch (_type)
        {
            case ArenaScrollListType.TopRank:
                return rankScrollRect;


            case ArenaScrollListType.Record:
                return recordScrollRect;

            case ArenaScrollListType.Reward:
                return rewardScrollRect;
        }

        return null;

    }

    //----------------------------------------------------
    /// <summary>
    /// 탭의 목록을 보인다: 순위와 기록은 지금 가진 목록을 보이고 새로 묻는다, 보상은 계급 표.
    /// </summary>
    private void ApplyList(ArenaScrollListType _type)
    {
        _curListType = _type;
        switch (_type)
        {
            case ArenaScrollListType.TopRank:
                UpdateTopRankList(((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).topRankingList);
                ArenaDataMgr.Instance.TryRankingList(GDE_MapType.ArenaMinor, ArenaSeasonType.Current);
                break;
            case ArenaScrollListType.Record:
                UpdateRecordList(((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).recordList);
                ArenaDataMgr.Instance.TryHistoryList(GDE_MapType.ArenaMinor);
                break;
            case ArenaScrollListType.Reward:
                UpdateRewardList(GetGradeList().Count);
                break;
        }
    }

    private void UpdateRankingListItem(int _item_index, ArenaRankListItem _instance)
    {
        List<ArenaRankingListData> list = ((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).topRankingList;
        if (0 <= _item_index && _item_index < list.Count)
            _instance.Init(list[_item_index]);
    }

    private void UpdateRecordListItem(int _item_index, ArenaRecordListItem _instance)
    {
        List<ArenaRecordListData> list = ((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).recordList;
        if (0 <= _item_index && _item_index < list.Count)
            _instance.Init(list[_item_index]);
    }

    private void UpdateRewardListItem(int _item_index, ArenaRewardListItem _instance)
    {
        List<GDS_ClientDefine.GDS_ArenaMinorGrade> list = GetGradeList();
        if (0 <= _item_index && _item_index < list.Count)
            _instance.Init(list[_item_index]);
    }

    /// <summary>
    /// 계급 표의 줄들, ID 순.
    /// </summary>
    private static List<GDS_ClientDefine.GDS_ArenaMinorGrade> GetGradeList()
    {
        List<GDS_ClientDefine.GDS_ArenaMinorGrade> list = new List<GDS_ClientDefine.GDS_ArenaMinorGrade>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ArenaMinorGradeMgr>().DataList.Values);
        list.Sort((x, y) => x.ID.CompareTo(y.ID));
        return list;
    }
}
