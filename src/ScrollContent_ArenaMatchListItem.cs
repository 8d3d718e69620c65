/// <summary>
/// Scroll list of ArenaMatchListItem items.
/// </summary>
public sealed class ScrollContent_ArenaMatchListItem : ScrollContent<ArenaMatchListItem> { }
