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

    private List<AchieveData> _achieveDataList = new List<AchieveData>();
    private bool IsAchieve;
    private bool IsNeedPrecedeReward;
    #endregion

    /// <summary>
    /// Throws if read before _data is assigned.
    /// </summary>
    public GDE_MissionType type
    {
        get { return _data.type; }
    }    

    public void SetActiveMissionClear(bool _active)
    {
        if(null != clearImage)
        {
            UIMgr.SetActive(clearImage, _active);
        }
    }

    /// <summary>
    /// A cleared mission always shows the complete text, ahead of any reward state.
    /// </summary>
    void SetRewardButtonText(bool _is_reward, bool _is_clear)
    {
        if(null != rewardBtnText)
        {            
            string _active_str = string.Empty;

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
    /// Predicate matching the achievement that must appear before the current one; needs
    /// _achieveData set, or it throws.
    /// </summary>
    bool asc(AchieveData x)
    {
        return x.script.ID == _achieveData.script.Appear_ReqMissionID;
    }
}
