/*
 * Shows the bonus mission that a day type grants once enough of its missions are cleared: its
 * name, the cleared count against the required count, its reward, and a countdown to the next
 * reset. Init must run first. It finds the bonus mission's script through MissionMgr, stores the
 * reset time and fills the view, and the per-frame countdown relies on that stored time.
 * OnClickReceive repeats Init's checks before asking MissionMgr for the reward. The reward event,
 * subscribed only while enabled, switches the view to its claimed state.
 */
using UnityEngine;

using UnityEngine.UI;
public partial class MissionAllComplete : MonoBehaviour
{
    #region System Define
    public Text titleText;
    public Text descText;
    public Text progressText;
    public Image progressImg;
    public Button receiveBtn;
    public GameObject blindImg;
    public GameObject clearImage;
    public LocalizeString rewardBtnText;

    public Image rewardImage;
    public Text rewardText;

    public SpriteList prefabsRewardList;
    public SpriteList prefabsItemList;
    public GameObject MissionEffect;
    public Text timeText;
    public RewardItem rewardItem;
    #endregion

    #region Member Variable
    private GDE_MissionDayType _missionDayType;
    private GDS_ClientDefine.GDS_Mission _script;
    private System.DateTime _curDateTime;
    private System.DateTime _resetDateTime;

    /// <summary>
    /// Last day, hour and minute drawn by the countdown. -1 never matches a real span, so the first
    /// UpdateTime after Init always draws.
    /// </summary>
    private int _tempDay = -1;
    private int _tempHours = -1;
    private int _tempMinute = -1;
    #endregion

    #region Local Functions
    void SetRewardButtonText(string _local_key)
    {
        if (null != rewardBtnText)
        {
            rewardBtnText.SetLocaleKey(_local_key);
        }

    }

    /// <summary>
    /// The all-clear mission of a day type: how many of its missions were taken, its reward, and
    /// the time to the next reset.
    /// </summary>
    public void Init(GDE_MissionDayType _day_type)
    {
        _missionDayType = _day_type;
        _script = MissionMgr.FindMissionScript(_day_type, GDE_MissionType.PerfectClear);
        _curDateTime = System.DateTime.Now;
        // Weekly resets come from ShopMgr.GetLimitResetTime with arguments (0, 1, 0); every other
        // day type uses (1, 0, 0).
        _resetDateTime = GDE_MissionDayType.Weekly == _day_type
            ? ShopMgr.GetLimitResetTime(0, 1, 0, _curDateTime)
            : ShopMgr.GetLimitResetTime(1, 0, 0, _curDateTime);
        // Reset so the new reset time is drawn on the next frame, even when the minute matches the
        // old one.
        _tempDay = _tempHours = _tempMinute = -1;

        // With no script, the texts, reward and buttons keep whatever an earlier Init left.
        if (null == _script)
            return;

        int clear_count = MissionMgr.Instance.GetClearCount(_day_type);
        if (null != titleText)
            titleText.text = LocalizeMgr.GetLocalizeString(_script.InName);
        if (null != descText)
            descText.text = LocalizeMgr.GetLocalizeString(_script.InName + "_desc", _script.Count.ToString());
        if (null != progressText)
            progressText.text = string.Format("{0}/{1}", Mathf.Min(clear_count, _script.Count), _script.Count);
        if (null != progressImg)
            progressImg.fillAmount = (0 < _script.Count) ? Mathf.Clamp01((float)clear_count / _script.Count) : 0f;

        if (null != rewardItem)
        {
            rewardItem.Clear();
            Helper_Item.SetReward(rewardItem, _script.ClearRewardType, _script.ClearReward, _script.ClearRewardCount);
        }

        // An already received reward takes priority over the progress state and ends Init here.
        if (MissionMgr.Instance.IsMissionReward(_day_type, GDE_MissionType.PerfectClear))
        {
            SetActiveMissionClear();
            return;
        }

        // Claimable once the cleared count reaches the required count. The blind covers the button
        // until then, and the effect plays only while claimable.
        bool is_able = _script.Count <= clear_count;
        UIMgr.SetActive(clearImage, false);
        UIMgr.SetActive(blindImg, !is_able);
        UIMgr.SetActive(MissionEffect, is_able);
        if (null != receiveBtn)
            receiveBtn.interactable = is_able;
        SetRewardButtonText(is_able ? "ui_dailymission_btn_achievement" : "ui_dailymission_btn_progress");
    }

    public void OnClickReceive()
    {
        // Checks again at click time, since the count and claim state may have changed after Init
        // drew the view.
        if (null != _script && _script.Count <= MissionMgr.Instance.GetClearCount(_missionDayType) && !MissionMgr.Instance.IsMissionReward(_missionDayType, GDE_MissionType.PerfectClear))
            MissionMgr.Instance.TryMissionReward(_missionDayType, GDE_MissionType.PerfectClear);
    }

    void SetActiveMissionClear()
    {
        UIMgr.SetActive(clearImage, true);
        UIMgr.SetActive(blindImg, true);
        UIMgr.SetActive(MissionEffect, false);
        if (null != receiveBtn)
            receiveBtn.interactable = false;
        SetRewardButtonText("ui_dailymission_btn_complete");
    }

    /// <summary>
    /// The time to the reset, redrawn when its minute changes.
    /// </summary>
    void UpdateTime()
    {
        // Called every frame from Update.
        _curDateTime = System.DateTime.Now;
        System.TimeSpan remain = _resetDateTime - _curDateTime;
        // Past the reset time the span is clamped to zero, so the text shows 00:00 rather than a
        // negative time.
        if (remain.Ticks < 0)
            remain = System.TimeSpan.Zero;

        // The text is rewritten only when the shown minute changes, not on every frame.
        if (_tempDay == remain.Days && _tempHours == remain.Hours && _tempMinute == remain.Minutes)
            return;

        _tempDay = remain.Days;
        _tempHours = remain.Hours;
        _tempMinute = remain.Minutes;

        if (null != timeText)
            timeText.text = (0 < remain.Days)
                ? string.Format("{0}d {1:00}:{2:00}", remain.Days, remain.Hours, remain.Minutes)
                : string.Format("{0:00}:{1:00}", remain.Hours, remain.Minutes);
    }
    #endregion

    #region Callback Functions
    void OnReceiveReward(GDE_MissionType _type)
    {
        // Only the bonus-mission type switches this view; MissionItemGroup refreshes the panel
        // through Init on every reward.
        if (_type == GDE_MissionType.PerfectClear)
        {
            SetActiveMissionClear();
        }
    }
    #endregion

    #region System Function
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled panel stops reacting to rewards.
        MissionMgr.eventReceiveReward += OnReceiveReward;
    }
    void OnDisable()
    {
        MissionMgr.eventReceiveReward -= OnReceiveReward;
    }
    void Update()
    {
        UpdateTime();
    }
    #endregion
}
