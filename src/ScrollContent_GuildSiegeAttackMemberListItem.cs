/// <summary>
/// Scroll list of GuildSiegeAttackMemberListItem items.
/// </summary>
public sealed class ScrollContent_GuildSiegeAttackMemberListItem : ScrollContent<GuildSiegeAttackMemberListItem> { }
