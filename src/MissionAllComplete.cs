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
    #endregion

    #region Callback Functions
    /// <summary>
    /// Only a PerfectClear reward switches this panel into its cleared state; other mission types
    /// are ignored.
    /// </summary>
    void OnReceiveReward(GDE_MissionType _type)
    {
        if (_type == GDE_MissionType.PerfectClear)
        {
            SetActiveMissionClear();
        }
    }
    #endregion

    #region System Function
    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable keeps a hidden panel from reacting to
    /// rewards and avoids a handler on a destroyed object.
    /// </summary>
    void OnEnable()
    {
        MissionMgr.eventReceiveReward += OnReceiveReward;
    }
    void OnDisable()
    {
        MissionMgr.eventReceiveReward -= OnReceiveReward;
    }
    /// <summary>
    /// The reset countdown is refreshed every frame; the cached day, hour and minute start at -1 so
    /// the first refresh always differs.
    /// </summary>
    void Update()
    {
        UpdateTime();
    }
    #endregion
}
