/*
 * Fills the expedition reward panel with the current stage's gold, supply count and treasure each
 * time it is enabled, reading the stage through SubWindow_ExpeditionReward.GetCurStage; with no
 * stage the fields keep what they showed before.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class ExpeditionRewardUI : MonoBehaviour
{
    public RewardItem rewardItem;
    public Text goldText;
    public Text supplyText;

    private void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// 지금 전장의 보상: 골드, 보급, 보물.
    /// </summary>
    private void Init()
    {
        GDS_ClientDefine.GDS_ExpeditionStage stage = SubWindow_ExpeditionReward.GetCurStage();
        if (null == stage)
            return;

        if (null != goldText)
            goldText.text = stage.RewardGold.ToString();
        if (null != supplyText)
            supplyText.text = stage.RewardSupplyCount.ToString();
        if (null != rewardItem)
        {
            // Cleared first so that a stage without a treasure shows an empty slot instead of an
            // earlier stage's item.
            rewardItem.Clear();
            if (GDE_RewardType.None != stage.RewardTreasureType)
                Helper_Item.SetReward(rewardItem, stage.RewardTreasureType, stage.RewardTreasure);
        }
    }
}
