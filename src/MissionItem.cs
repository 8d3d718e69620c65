/*
 * Draws one row of a mission list and claims its reward on touch. A row is filled either by Init,
 * for a daily or weekly mission looked up by day type and mission type, or by InitAchieve, for an
 * achievement. Both paths feed SetView, which writes the texts, gauge, reward and button state.
 * IsAchieve records which path ran last; OnPointerClick uses it to pick which data to check and
 * which MissionMgr request to send. An achievement whose prerequisite reward has not been received
 * is drawn and handled as still in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class MissionItem : MonoBehaviour, IPointerClickHandler
{
    #region System Define
    public Text titleText;
    public Text descText;
    public Text gaugeText;

    public LocalizeString rewardBtnText;

    public GameObject clearImage;
    public GameObject btnBlindImage;

    public Image gaugeImage;

    public SpriteList prefabsRewardList;
    public SpriteList prefabsItemList;
    public GameObject MissionEffect;

    public RewardItem rewardItem;

    #endregion

    #region Member Variable
    private MissionItemData _data;
    private AchieveData _achieveData;

    /// <summary>
    /// Achievement list fetched from MissionMgr on each InitAchieve; it is used only to find the
    /// prerequisite.
    /// </summary>
    private List<AchieveData> _achieveDataList = new List<AchieveData>();
    private bool IsAchieve;
    private bool IsNeedPrecedeReward;
    #endregion

    /// <summary>
    /// Mission type of the data last given to Init.
    /// </summary>
    public GDE_MissionType type
    {
        get { return _data.type; }
    }    

    /// <summary>
    /// A daily or weekly mission: its row's name, progress and reward.
    /// </summary>
    public void Init(MissionItemData _item_data)
    {
        _data = _item_data;
        // Rows are reused by the scroll, so both flags are reset here. Otherwise a row that last
        // showed a locked achievement would stay locked.
        IsAchieve = false;
        IsNeedPrecedeReward = false;

        GDS_ClientDefine.GDS_Mission script = MissionMgr.FindMissionScript(_item_data.day_type, _item_data.type);
        // Without a script, the row keeps its previous texts and state.
        if (null == script)
            return;

        SetView(script.InName, _item_data.count, script.Count, script.ClearRewardType, script.ClearReward, script.ClearRewardCount,
            _item_data.IsMissionItemFlag(MissionItemFlag.Reward), _item_data.IsMissionItemFlag(MissionItemFlag.Receive));
    }

    /// <summary>
    /// An achievement; one whose preceding achievement's reward is still waiting can't be taken yet.
    /// </summary>
    public void InitAchieve(AchieveData _achieve_data)
    {
        _achieveData = _achieve_data;
        IsAchieve = true;

        _achieveDataList = MissionMgr.Instance.GetAchieveList();
        // asc matches the achievement whose ID equals this one's Appear_ReqMissionID.
        AchieveData precede = _achieveDataList.Find(asc);
        // Locked while that prerequisite exists and its reward has not been received.
        IsNeedPrecedeReward = null != precede.script && !precede.IsMissionItemFlag(MissionItemFlag.Receive);

        // Achievement rewards are always passed a count of 0 here, unlike missions, which pass
        // ClearRewardCount.
        SetView(_achieve_data.script.InName, _achieve_data.count, _achieve_data.script.Count, _achieve_data.script.ClearRewardType, _achieve_data.script.ClearReward, 0,
            _achieve_data.IsMissionItemFlag(MissionItemFlag.Reward), _achieve_data.IsMissionItemFlag(MissionItemFlag.Receive));
    }

    void SetView(string _in_name, int _count, int _max_count, GDE_RewardType _reward_type, int _reward, int _reward_count, bool _is_reward, bool _is_clear)
    {
        if (null != titleText)
            titleText.text = LocalizeMgr.GetLocalizeString(_in_name, _max_count.ToString());
        if (null != descText)
            descText.text = LocalizeMgr.GetLocalizeString(_in_name + "_desc");
        if (null != gaugeText)
            gaugeText.text = string.Format("{0}/{1}", Mathf.Min(_count, _max_count), _max_count);
        if (null != gaugeImage)
            gaugeImage.fillAmount = (0 < _max_count) ? Mathf.Clamp01((float)_count / _max_count) : 0f;

        if (null != rewardItem)
        {
            rewardItem.Clear();
            Helper_Item.SetReward(rewardItem, _reward_type, _reward, _reward_count);
        }

        // Claimable only when the reward flag is set, the reward is not yet received, and no
        // prerequisite is pending.
        bool is_able = _is_reward && !_is_clear && !IsNeedPrecedeReward;
        UIMgr.SetActive(btnBlindImage, !is_able);
        UIMgr.SetActive(MissionEffect, is_able);
        SetActiveMissionClear(_is_clear);
        SetRewardButtonText(_is_reward, _is_clear);
    }

    /// <summary>
    /// Touching a mission whose reward is ready claims it.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsAchieve)
        {
            // Repeats SetView's checks against the current data, so a locked or already claimed
            // row sends no request.
            if (null != _achieveData.script && _achieveData.IsMissionItemFlag(MissionItemFlag.Reward) && !_achieveData.IsMissionItemFlag(MissionItemFlag.Receive) && !IsNeedPrecedeReward)
                MissionMgr.Instance.TryAchieveReward(_achieveData.id);
        }
        else if (_data.IsMissionItemFlag(MissionItemFlag.Reward) && !_data.IsMissionItemFlag(MissionItemFlag.Receive))
        {
            MissionMgr.Instance.TryMissionReward(_data.day_type, _data.type);
        }
    }

    public void SetActiveMissionClear(bool _active)
    {
        if(null != clearImage)
        {
            UIMgr.SetActive(clearImage, _active);
        }
    }

    void SetRewardButtonText(bool _is_reward, bool _is_clear)
    {
        if(null != rewardBtnText)
        {            
            string _active_str = string.Empty;

            // Received takes priority over ready, and a ready achievement with a pending
            // prerequisite still reads as in progress.
            if(_is_clear)
            {
                _active_str = "ui_dailymission_btn_complete";
            }
            else if(_is_reward)
            {
                //2행 미션인 경우
                if(IsNeedPrecedeReward)
                {
                    _active_str = "ui_dailymission_btn_progress";                    
                }
                //아닌 경우
                else
                {
                    _active_str = "ui_dailymission_btn_achievement";
                }                
            }
            else
            {
                _active_str = "ui_dailymission_btn_progress";
            }

            rewardBtnText.SetLocaleKey(_active_str);
        }
    }

    /// <summary>
    /// Predicate for List.Find in InitAchieve; it reads _achieveData, so that field must be set
    /// before the search.
    /// </summary>
    bool asc(AchieveData x)
    {
        return x.script.ID == _achieveData.script.Appear_ReqMissionID;
    }
}
