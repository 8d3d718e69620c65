using UnityEngine;
using UnityEngine.UI;

public partial class RewardListUI : MonoBehaviour
{
    /// <summary>
    /// Displays the reward slots and the gold and bonus texts after a battle.
    /// </summary>
    public RewardGroup  RewardslotGroup;
    public Text         goldText;
    public Text         bonusText;

    public void Init()
    {
        // Text is set before the reward slots are filled.
        InitText();
        InitReward();
    }

    public void Clear()
    {
        if (null != RewardslotGroup)
        {
            RewardslotGroup.ClearReward();
        }
    }

    /// <summary>
    /// Called when the reward window closes.
    /// </summary>
    public void Close()
    {
        Clear();
    }

    /// <summary>
    /// The reward of the current battle's last finish.
    /// </summary>
    BattleData_Reward GetBattleReward()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        return (null != handle) ? handle.battleReward : null;
    }

    void InitText()
    {
        BattleData_Reward reward = GetBattleReward();
        if (null != goldText)
        {
            goldText.text = Helper_Account.ConvertGoodsNumber((null != reward) ? reward.gold : 0);
        }
    }

    /// <summary>
    /// One slot per reward; a param of 1 or more is shown as a count.
    /// </summary>
    void InitReward()
    {
        BattleData_Reward reward = GetBattleReward();
        if (null == RewardslotGroup || null == reward)
            return;

        RewardslotGroup.ClearReward();
        for (int i = 0; i < reward.rewardList.Count; ++i)
        {
            BattleRewardInfo info = reward.rewardList[i];
            Helper_Item.SetReward(RewardslotGroup, i, info.rewardType, info.value, (int)info.param, 1 <= (int)info.param);
        }
    }
}
