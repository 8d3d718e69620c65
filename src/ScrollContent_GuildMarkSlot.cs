/// <summary>
/// Scroll list of GuildMarkSlot items.
/// </summary>
public sealed class ScrollContent_GuildMarkSlot : ScrollContent<GuildMarkSlot> { }
