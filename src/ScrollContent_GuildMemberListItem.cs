/// <summary>
/// Scroll list of GuildMemberUI items.
/// </summary>
public sealed class ScrollContent_GuildMemberListItem : ScrollContent<GuildMemberUI> { }
