/// <summary>
/// Scroll list of GuildRankListItem items.
/// </summary>
public sealed class ScrollContent_GuildRankListItem : ScrollContent<GuildRankListItem> { }
