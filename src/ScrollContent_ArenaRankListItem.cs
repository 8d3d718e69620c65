/// <summary>
/// Scroll list of ArenaRankListItem items.
/// </summary>
public sealed class ScrollContent_ArenaRankListItem : ScrollContent<ArenaRankListItem> { }
