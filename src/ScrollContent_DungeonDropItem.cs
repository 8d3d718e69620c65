/// <summary>
/// Scroll list of DungeonDropItem items.
/// </summary>
public sealed class ScrollContent_DungeonDropItem : ScrollContent<DungeonDropItem> { }
