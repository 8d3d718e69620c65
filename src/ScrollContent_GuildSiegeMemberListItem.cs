/// <summary>
/// Scroll list of GuildSiegeMemberListItem items.
/// </summary>
public sealed class ScrollContent_GuildSiegeMemberListItem : ScrollContent<GuildSiegeMemberListItem> { }
