/// <summary>
/// Scroll list of SpecialDungeonMapListItem items.
/// </summary>
public sealed class ScrollContent_SpecialDungeonMapListItem : ScrollContent<SpecialDungeonMapListItem> { }
