/// <summary>
/// Scroll list of GuildSiegeContributeListItem items.
/// </summary>
public sealed class ScrollContent_GuildSiegeContributeListItem : ScrollContent<GuildSiegeContributeListItem> { }
