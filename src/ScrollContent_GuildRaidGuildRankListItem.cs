/// <summary>
/// Scroll list of GuildRaidGuildRankListItem items.
/// </summary>
public sealed class ScrollContent_GuildRaidGuildRankListItem : ScrollContent<GuildRaidGuildRankListItem> { }
