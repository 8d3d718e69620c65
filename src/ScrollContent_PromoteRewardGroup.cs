/// <summary>
/// Scroll list of PromoteRewardGroup items.
/// </summary>
public sealed class ScrollContent_PromoteRewardGroup : ScrollContent<PromoteRewardGroup> { }
