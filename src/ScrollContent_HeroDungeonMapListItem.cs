/// <summary>
/// Scroll list of HeroDungeonMapListItem items.
/// </summary>
public sealed class ScrollContent_HeroDungeonMapListItem : ScrollContent<HeroDungeonMapListItem> { }
