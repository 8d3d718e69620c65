/// <summary>
/// Scroll list of EndlessTowerRankListItem items.
/// </summary>
public sealed class ScrollContent_EndlessTowerRankListItem : ScrollContent<EndlessTowerRankListItem> { }
