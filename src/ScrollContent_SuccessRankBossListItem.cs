/// <summary>
/// Scroll list of SuccessRankBossListItem items.
/// </summary>
public sealed class ScrollContent_SuccessRankBossListItem : ScrollContent<SuccessRankBossListItem> { }
