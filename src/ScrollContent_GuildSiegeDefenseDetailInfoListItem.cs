/// <summary>
/// Scroll list of GuildSiegeBattleDetailListItem items.
/// </summary>
public sealed class ScrollContent_GuildSiegeDefenseDetailInfoListItem : ScrollContent<GuildSiegeBattleDetailListItem> { }
