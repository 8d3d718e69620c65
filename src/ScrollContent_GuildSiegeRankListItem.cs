/// <summary>
/// Scroll list of GuildSiegeRankListItem items.
/// </summary>
public sealed class ScrollContent_GuildSiegeRankListItem : ScrollContent<GuildSiegeRankListItem> { }
