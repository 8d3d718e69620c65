/// <summary>
/// Scroll list of GuildSiegeConditionListItem items.
/// </summary>
public sealed class ScrollContent_GuildSiegeConditionListItem : ScrollContent<GuildSiegeConditionListItem> { }
