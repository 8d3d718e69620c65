/// <summary>
/// Scroll list of ArenaRewardListItem items.
/// </summary>
public sealed class ScrollContent_ArenaRewardListItem : ScrollContent<ArenaRewardListItem> { }
