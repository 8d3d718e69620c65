/*
 * Mission window. It sets up the mission group once; while open, it forwards toggle clicks to that
 * group and keeps a mark on each category toggle that holds a ready reward. Opening subscribes to
 * MissionMgr and ToggleGroupUI events, selects the first toggle, draws the marks and asks
 * MissionMgr for the mission list. Closing removes the same handlers. The marks are redrawn
 * whenever the list changes or a reward is received.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public partial class MissionWindow : MainWindow
{
    #region System Define
    public ToggleGroupUI toggleGroup;

    //토클의 각 그룹
    public MissionItemGroup missionItemGroup;
    
    //미션 컴플리트 시 활성화 할 이미지
    public List<GameObject> completeImageList;     
    #endregion

    #region Member Variable
    /// <summary>
    /// Index of the first toggle with a ready reward, or -1 when there is none; reset on close.
    /// </summary>
    private int _isCompleteIndex = -1;    
    #endregion

    #region Function
    #endregion

    protected override WindowType GetWindowType()
    {
        return WindowType.mission;
    }

    protected override void InitWindow()
    {
        missionItemGroup.Init();
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        MissionMgr.eventReceiveReward += OnReceiveReward;
        MissionMgr.eventChangedMissionList += UpdateToggleCompleteIcon;
        // The event is reached through the type, so the handler must be removed in OnProcess_Close
        // or a closed window keeps receiving clicks.
        ToggleGroupUI.eventClickToggle += missionItemGroup.OnClickToggle;

        if (null != toggleGroup)
            toggleGroup.SetDefaultToggleIndex(0);
        // Marks are drawn from the lists MissionMgr already holds; the list-changed handler
        // redraws them afterwards.
        UpdateToggleCompleteIcon();
        MissionMgr.Instance.TryMissionList();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        MissionMgr.eventReceiveReward -= OnReceiveReward;
        MissionMgr.eventChangedMissionList -= UpdateToggleCompleteIcon;
        ToggleGroupUI.eventClickToggle -= missionItemGroup.OnClickToggle;
        _isCompleteIndex = -1;
        yield return null;
    }

    /// <summary>
    /// A toggle (daily, weekly, achievement) shows its mark while it holds a reward ready; the
    /// first such toggle is remembered.
    /// </summary>
    void UpdateToggleCompleteIcon()
    {
        _isCompleteIndex = -1;
        for (int i = 0; null != completeImageList && i < completeImageList.Count; ++i)
        {
            bool is_reward = false;
            // The list index is cast to a category, so completeImageList must follow the category
            // order. Entries beyond the three categories match no case and stay hidden.
            switch ((MissionCategoryType)i)
            {
                case MissionCategoryType.dailyMission:
                    // A row counts as ready when its Reward flag is set; the Receive flag is not
                    // checked here.
                    is_reward = MissionMgr.Instance.GetMissionList(GDE_MissionDayType.Daily).Exists(data => data.IsMissionItemFlag(MissionItemFlag.Reward));
                    break;
                case MissionCategoryType.weeklyMission:
                    is_reward = MissionMgr.Instance.GetMissionList(GDE_MissionDayType.Weekly).Exists(data => data.IsMissionItemFlag(MissionItemFlag.Reward));
                    break;
                case MissionCategoryType.mission:
                    is_reward = MissionMgr.Instance.GetAchieveList().Exists(data => data.IsMissionItemFlag(MissionItemFlag.Reward));
                    break;
            }

            UIMgr.SetActive(completeImageList[i], is_reward);
            // Only the lowest ready index is kept: ready marks at 1 and 2 leave 1.
            if (is_reward && _isCompleteIndex < 0)
                _isCompleteIndex = i;
        }
    }

    void OnReceiveReward(GDE_MissionType _type)
    {
        UpdateToggleCompleteIcon();
    }
}
