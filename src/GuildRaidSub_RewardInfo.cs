/*
 * Shows the rewards of one raid reward grade per tab. A tab index, from Start or from a click on
 * its own group, picks a grade in id order. The matching reward-list rows are collected, and the
 * scroll view, sized to them, calls back per row to build reward data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class GuildRaidSub_RewardInfo : MonoBehaviour
{
    /// <summary>
    /// Clicks on toggle indexes outside 0 to 11 are ignored.
    /// </summary>
    private const int TOGGLE_MAX = 12;

    public ToggleGroupUI rewardToggleGroup;
    public ScrollContent_GainListItem scrollContent_RewardListItem;
    private List<GDS_ClientDefine.GDS_RewardList> rewardList = new List<GDS_ClientDefine.GDS_RewardList>();

    private void Start() {
        rewardToggleGroup.SetDefaultToggleIndex(0);
        // Tab 0 is loaded directly here rather than waiting for a click event.
        OnChangeToggle(0);
    }

    private void OnEnable() {
        ToggleGroupUI.eventClickToggle += OnClickToggle;
    }

    private void OnDisable() {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
    }

    private void OnClickToggle(int _preIndex, int _curIndex, ToggleGroupUI _groupUI) {
        if (rewardToggleGroup != _groupUI) {
            return;
        }

        if (-1 < _curIndex && _curIndex < TOGGLE_MAX) {
            OnChangeToggle(_curIndex);
        }
    }

    /// <summary>
    /// Tab N lists the rewards of the N-th raid reward grade (by id); a tab past the sheet lists none.
    /// </summary>
    private void OnChangeToggle(int _index) {
        // Cleared first so the previous tab's rewards never remain.
        rewardList.Clear();

        List<GDS_ClientDefine.GDS_GuildRaidReward> grades = new List<GDS_ClientDefine.GDS_GuildRaidReward>(
            GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GuildRaidRewardMgr>().DataList.Values);
        // Sorting by id ties the tab index to a grade whatever the sheet's enumeration order; ids
        // 3, 1, 2 sort to 1, 2, 3, and tab 1 picks id 2.
        grades.Sort((x, y) => x.ID.CompareTo(y.ID));

        if (0 <= _index && _index < grades.Count) {
            foreach (GDS_ClientDefine.GDS_RewardList reward in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RewardListMgr>().DataList.Values) {
                if (reward.ListID == grades[_index].RewardID) {
                    rewardList.Add(reward);
                }
            }
        }

        UpdateRewardList();
    }

    private void UpdateRewardList() {
        if (null != scrollContent_RewardListItem) {
            scrollContent_RewardListItem.eventItemUpdate = OnUpdateRewardSlot;
            scrollContent_RewardListItem.TryListUpdate(rewardList.Count);
        }
    }

    private void OnUpdateRewardSlot(int itemIdx, GainListItem _instance) {
        if (null == rewardList || rewardList.Count <= 0)
            return;

        if (itemIdx >= 0 && itemIdx < rewardList.Count) {
            // Each row's type, value and count are copied into new reward data for the slot.
            RewardData _data = new RewardData();
            _data.itemType = rewardList[itemIdx].RewardType;
            _data.value = rewardList[itemIdx].Reward;
            _data.count = rewardList[itemIdx].Count;
            _instance.Init(_data, false);
        }
    }
}
