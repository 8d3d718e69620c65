/*
 * Keeps three scrolling mission lists (daily, weekly and achievements) and the daily and weekly
 * bonus panels in step with MissionMgr. Init must be called once first to hook each scroll
 * content's row callback. The scrolls then ask for rows by index, and the callbacks fill them from
 * the lists held here. OnEnable, a toggle click, a received reward and a changed mission list all
 * lead to UpdateScrollMissionData, which refetches the three lists, resizes the scrolls and
 * reinitialises both bonus panels. The two comparers order data by alignment group first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public sealed class MissionDataComparer : IComparer<MissionItemData>
{
    public int Compare(MissionItemData _left, MissionItemData _right)
    {
        // Missions in the same alignment group are ordered by mission type.
        int _result = _left.alignType.CompareTo(_right.alignType);
        if (_result == 0)
        {
            return _left.type.CompareTo(_right.type);
        }
        return _result;
    }
}

public sealed class AchieveDataComparer : IComparer<AchieveData>
{
    public int Compare(AchieveData _left, AchieveData _right)
    {
        int _result = _left.alignType.CompareTo(_right.alignType);
        if (_result == 0)
        {
            // Within the None group, higher count comes first and then lower id: counts 5 and 3
            // put 5 first, and equal counts fall back to id.
            if (_left.alignType.Equals(MissionAlignType.None))
            {
                _result = _right.count.CompareTo(_left.count);
                if (_result == 0)
                {
                    _result = _left.id.CompareTo(_right.id);
                }
            }
            else
            {
                // Every other group orders by id only.
                _result = _left.id.CompareTo(_right.id);
            }
        }
        return _result;
    }
}

public partial class MissionItemGroup : MonoBehaviour
{
    #region System Define
    public List<GameObject> ItemGroup;

    public ScrollRect dailyScrollRect;
    /// <summary>
    /// Looked up on the scroll's content object in Init; it stays null when missing, and every use
    /// checks for that.
    /// </summary>
    ScrollContent_MissionItem _dailyScrollContent;
    public MissionAllComplete dailyAllComplete;

    public ScrollRect weeklyScrollRect;
    ScrollContent_MissionItem _weeklyScrollContent;
    public MissionAllComplete weeklyAllComplete;

    public ScrollRect missionScrollRect;
    ScrollContent_MissionItem _missionScrollContent;
    #endregion

    #region Member Variable
    private List<MissionItemData> _dailyItemDataList = new List<MissionItemData>();
    private List<MissionItemData> _weeklyItemDataList = new List<MissionItemData>();
    private List<AchieveData> _achieveDataList = new List<AchieveData>();
        
    #endregion    

    #region Function
    public void Init()
    {
        if(null != dailyScrollRect)
        {
            _dailyScrollContent = dailyScrollRect.content.GetComponent<ScrollContent_MissionItem>();
            if(null != _dailyScrollContent)
            {
                _dailyScrollContent.eventItemUpdate = OnScrollUpdateDailyMissionListItem;
            }
        }

        if(null != weeklyScrollRect)
        {
            _weeklyScrollContent = weeklyScrollRect.content.GetComponent<ScrollContent_MissionItem>();
            if(null != _weeklyScrollContent)
            {
                _weeklyScrollContent.eventItemUpdate = OnScrollUpdateWeeklyMissionListItem;
            }            
        }

        if(null != missionScrollRect)
        {
            _missionScrollContent = missionScrollRect.content.GetComponent<ScrollContent_MissionItem>();
            if(null != _missionScrollContent)
            {
                _missionScrollContent.eventItemUpdate = OnScrollUpdateMissionListItem;
            }
        }
    }
    /// <summary>
    /// Index into ItemGroup, set from the toggle index passed to OnClickToggle.
    /// </summary>
    private MissionCategoryType _curCategory = MissionCategoryType.dailyMission;

    /// <summary>
    /// The toggle picks the category (daily, weekly, achievement) whose list is shown.
    /// </summary>
    public void OnClickToggle(int _prev_index, int _index, ToggleGroupUI _group)
    {
        // Indexes outside the category range are ignored, and the current category stays.
        if (_index < 0 || (int)MissionCategoryType.max <= _index)
            return;

        _curCategory = (MissionCategoryType)_index;
        SetActiveScroll();
    }

    /// <summary>
    /// Only the group of the category shown is active; its list is rebuilt.
    /// </summary>
    void SetActiveScroll()
    {
        for (int i = 0; null != ItemGroup && i < ItemGroup.Count; ++i)
        {
            // Groups at indexes past the category count are hidden as well.
            UIMgr.SetActive(ItemGroup[i], i == (int)_curCategory);
        }

        // Rebuilt on every switch, so the newly shown list reflects MissionMgr at that moment.
        UpdateScrollMissionData();
    }

    /// <summary>
    /// Rebuilds the lists from the mission manager and refreshes the scrolls.
    /// </summary>
    void UpdateScrollMissionData()
    {
        // The lists are replaced, not merged, and the row callbacks read the new ones by index.
        _dailyItemDataList = MissionMgr.Instance.GetMissionList(GDE_MissionDayType.Daily);
        _weeklyItemDataList = MissionMgr.Instance.GetMissionList(GDE_MissionDayType.Weekly);
        _achieveDataList = MissionMgr.Instance.GetAchieveList();

        // Each scroll is sized to the count of its own list.
        if (null != _dailyScrollContent)
            _dailyScrollContent.TryListUpdate(_dailyItemDataList.Count, false);
        if (null != _weeklyScrollContent)
            _weeklyScrollContent.TryListUpdate(_weeklyItemDataList.Count, false);
        if (null != _missionScrollContent)
            _missionScrollContent.TryListUpdate(_achieveDataList.Count, false);

        // The bonus panels are not null-checked here, so both must be assigned.
        dailyAllComplete.Init(GDE_MissionDayType.Daily);
        weeklyAllComplete.Init(GDE_MissionDayType.Weekly);
    }
    #endregion

    #region Callback Functions
    void OnEnable()
    {
        // Paired with the removals in OnDisable, so a hidden group stops refreshing.
        MissionMgr.eventReceiveReward += OnReceiveReward;
        MissionMgr.eventChangedMissionList += UpdateScrollMissionData;
        dailyAllComplete.Init(GDE_MissionDayType.Daily);
        weeklyAllComplete.Init(GDE_MissionDayType.Weekly);
        SetActiveScroll();
    }

    void OnDisable()
    {
        MissionMgr.eventReceiveReward -= OnReceiveReward;
        MissionMgr.eventChangedMissionList -= UpdateScrollMissionData;
    }

    /// <summary>
    /// Any reward type triggers a full refresh of all lists and panels.
    /// </summary>
    void OnReceiveReward(GDE_MissionType _type)
    {        
        UpdateScrollMissionData();
    }

    void OnScrollUpdateDailyMissionListItem(int _item_index, MissionItem _instance)
    {
        // Indexes outside the current list are skipped, leaving that row as it was.
        if (null != _dailyItemDataList && 
            0 <= _item_index && _item_index < _dailyItemDataList.Count)
        {
            _instance.Init(_dailyItemDataList[_item_index]);
        }
    }

    void OnScrollUpdateWeeklyMissionListItem(int _item_index, MissionItem _instance)
    {
        if (null != _weeklyItemDataList && 
            0 <= _item_index && _item_index < _weeklyItemDataList.Count)
        {
            _instance.Init(_weeklyItemDataList[_item_index]);
        }
    }

    void OnScrollUpdateMissionListItem(int _item_index, MissionItem _instance)
    {
        if (null != _achieveDataList &&
            0 <= _item_index && _item_index < _achieveDataList.Count)
        {
            // Achievement rows go through InitAchieve, so the prerequisite lock applies.
            _instance.InitAchieve(_achieveDataList[_item_index]);
        }
    }
    #endregion
}
