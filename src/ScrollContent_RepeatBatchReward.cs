/// <summary>
/// Scroll list of RepeatBatchRewardUI items.
/// </summary>
public sealed class ScrollContent_RepeatBatchReward : ScrollContent<RepeatBatchRewardUI> { }
