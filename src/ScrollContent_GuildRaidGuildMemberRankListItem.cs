/// <summary>
/// Scroll list of GuildRaidGuildMemberRankListItem items.
/// </summary>
public sealed class ScrollContent_GuildRaidGuildMemberRankListItem : ScrollContent<GuildRaidGuildMemberRankListItem> { }
