/// <summary>
/// Scroll list of GuildHistoryListItem items.
/// </summary>
public sealed class ScrollContent_GuildHistoryListItem : ScrollContent<GuildHistoryListItem> { }
