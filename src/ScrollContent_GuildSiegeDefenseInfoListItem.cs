/// <summary>
/// Scroll list of GuildSiegeBattleListItem items.
/// </summary>
public sealed class ScrollContent_GuildSiegeDefenseInfoListItem : ScrollContent<GuildSiegeBattleListItem> { }
