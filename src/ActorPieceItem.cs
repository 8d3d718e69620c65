/*
 * Draws one day's mission card: reward icons from a web mission row, a localized progress text,
 * and a day-reached and cleared state for its buttons. InitItemInfo runs first to store the
 * mission and its day index and fill the rewards; SetPiceeitemInfo then applies the current day,
 * clear flag and challenge count. The card becomes active once the current day reaches its index,
 * and the clear flag decides which of its two reward buttons shows. RewardAbleBtnObject and
 * DayAbleGameObject are read at indices 0 and 1, so each needs at least two entries.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;


public class ActorPieceItem : MonoBehaviour {

    [Serializable]
    public struct NotRewardUIStatus
    {
        public LocalizeString LocalizeStringUnlock;
    }

    private GDS_ClientDefine.GDS_WebMission _webMission = null;
    /// <summary>
    /// Day number this card belongs to; SetPiceeitemInfo compares it with the current day.
    /// </summary>
    private int _missionindex = 1;
    private int _completeCount = 0;
    private int _challenageCount = 0;
    private int _dayCount = 0;
    private bool _isReward = false;
    public GameObject ClearImage;
    public List<GameObject> DayAbleGameObject;
    public List<GameObject> RewardAbleBtnObject;
    public List<RewardItem> rewardList;
    public GrayUI GrayUi;
    public List<LocalizeString> CompleteText;

    public NotRewardUIStatus notRewardUiStatus;
    
    private bool _isToday = false;

    /// <summary>
    /// A null mission keeps the previous mission and reward icons, but the index is still taken and
    /// the text shows a complete count of 0.
    /// </summary>
    public void InitItemInfo(GDS_ClientDefine.GDS_WebMission _gdsWebMission, int index)
    {
        if (_gdsWebMission != null) {
            _webMission = _gdsWebMission;
            InitRewardImage (_gdsWebMission);
        }

        _missionindex = index;
        SetCompleteCountText(0, null != _gdsWebMission ? _gdsWebMission.Count_CompleteCount : 0);
    }

    public void SetPiceeitemInfo(bool isClear = false, int challengeCount = 0, int dayindex = 1)
    {
        _dayCount = dayindex;
        // Example: index 3 with dayindex 2 gives false and the card is grayed; dayindex 3 or more
        // gives true.
        _isToday = _dayCount >= this._missionindex;

        // SetDayAble runs before SetClearReward so that, on an active card, the clear flag has the
        // last word on the two reward buttons.
        SetDayAble(_isToday);
        SetClearReward (isClear);
        // The complete count stored by InitItemInfo is passed back in, so only the challenge count
        // changes here.
        SetCompleteCountText(challengeCount, _completeCount);
        // Unequal counts pick the unlock key for the button label, and equal counts pick the gain
        // key.
        SetNotRewardUI(_completeCount != _challenageCount);
    }

    private void InitRewardImage(GDS_ClientDefine.GDS_WebMission gdsWebMission)
    {
        if (null == gdsWebMission) {
            return;
        }

        SetRewardItem (0, gdsWebMission.Reward_Type1, gdsWebMission.Reward_Value1, gdsWebMission.Reward_Count1);
        SetRewardItem (1, gdsWebMission.Reward_Type2, gdsWebMission.Reward_Value2, gdsWebMission.Reward_Count2);
    }

    private void SetClearReward(bool isClear)
    {
        _isReward = isClear;
        UIMgr.SetActive (ClearImage, isClear);
        // On a day not yet reached, the buttons set by SetDayAble stay as they are.
        if (_isToday) 
        {
            UIMgr.SetActive (RewardAbleBtnObject [0], !isClear);
            UIMgr.SetActive (RewardAbleBtnObject [1], isClear);
        }
    }

    private void SetCompleteCountText(int challengeCount, int completeCount)
    {
        _completeCount = completeCount;
        _challenageCount = challengeCount;

        if (null == CompleteText) {
            return;
        }

        int cnt = CompleteText.Count;
        for (int i = 0; i < cnt; ++i) {
            if (null == CompleteText [i]) {
                continue;
            }

            // Example: index 2, challenge 1 and complete 3 use key ui_zemer_fellowship_mission_2
            // with arguments 1 and 3.
            CompleteText [i].SetLocaleKey ("ui_zemer_fellowship_mission_" + _missionindex, 
                _challenageCount.ToString(), _completeCount.ToString ());
        }
    }


    private void SetNotRewardUI(bool isreward)
    {
        if (null != notRewardUiStatus.LocalizeStringUnlock) {
            notRewardUiStatus.LocalizeStringUnlock.RefreshLocale ();
            notRewardUiStatus.LocalizeStringUnlock.SetLocaleKey (isreward == true ? 
                "ui_content_unlock_btn_move" : "ui_mainbox_btn_gain");
        }
    }

    private void SetDayAble(bool isGray)
    {
        if (null != GrayUi) {
            // The parameter is true when the day is reached, so the gray material goes on only for
            // days still ahead.
            GrayUi.SetGrayMaterial(!isGray);
        }
        UIMgr.SetActive (DayAbleGameObject [0], isGray);
        UIMgr.SetActive (DayAbleGameObject [1], !isGray);

        UIMgr.SetActive (RewardAbleBtnObject [0], isGray);
        UIMgr.SetActive (RewardAbleBtnObject [1], !isGray);
    }

    private void SetRewardItem(int _index, GDE_RewardType rewardType, int rewardValue, int rewardCount)
    {
        if (null == rewardList [_index])
            return;

        // None leaves the slot as it was; actors go through Helper_Item, and other non-item types
        // only get an image.
        if (rewardType == GDE_RewardType.None)
            return;

        switch (rewardType) 
        {
        case GDE_RewardType.Item:
            rewardList [_index].SetRewardItem (rewardValue, rewardCount);
            break;
        case GDE_RewardType.Actor:
            Helper_Item.SetReward (rewardList [_index], rewardType, rewardValue, rewardCount);
            break;
        default:
            rewardList [_index].SetRewardImage (rewardType, rewardValue);
            break;
        }
    }
}
