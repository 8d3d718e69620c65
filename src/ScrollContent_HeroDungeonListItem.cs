/// <summary>
/// Scroll list of HeroDungeonListItem items.
/// </summary>
public sealed class ScrollContent_HeroDungeonListItem : ScrollContent<HeroDungeonListItem> { }
