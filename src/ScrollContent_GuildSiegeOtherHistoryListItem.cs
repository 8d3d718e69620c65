/// <summary>
/// Scroll list of GuildSiegeOtherHistoryListItem items.
/// </summary>
public sealed class ScrollContent_GuildSiegeOtherHistoryListItem : ScrollContent<GuildSiegeOtherHistoryListItem> { }
