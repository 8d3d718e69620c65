/// <summary>
/// Scroll list of GuildSiegeRewardListItem items.
/// </summary>
public sealed class ScrollContent_GuildSiegeRewardListItem : ScrollContent<GuildSiegeRewardListItem> { }
