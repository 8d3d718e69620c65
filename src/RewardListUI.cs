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
}
