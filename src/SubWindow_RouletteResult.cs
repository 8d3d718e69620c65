using System.Collections;

/// <summary>
/// The reward the friendship point roulette stopped on. RouletteWindow sets data and opens it, and
/// waits for it to close before the wheel may spin again.
/// </summary>
public class SubWindow_RouletteResult : SubWindow
{
    public struct RewardInfo
    {
        public GDE_RewardType rewardType;
        public int rewardValue;
        public int rewardCount;

        public void SetData(GDE_RewardType _reward_type, int _reward_value, int _reward_count)
        {
            rewardType = _reward_type;
            rewardValue = _reward_value;
            rewardCount = _reward_count;
        }
    }

    public static RewardInfo data;

    public RewardItem rewardItem;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.rouletteResultPopup;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        Helper_Item.SetReward(rewardItem, data.rewardType, data.rewardValue, data.rewardCount, true);
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
}
