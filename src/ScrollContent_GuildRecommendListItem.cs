/// <summary>
/// Scroll list of GuildRecommendListItem items.
/// </summary>
public sealed class ScrollContent_GuildRecommendListItem : ScrollContent<GuildRecommendListItem> { }
