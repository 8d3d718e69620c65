/// <summary>
/// Scroll list of TempleItem items.
/// </summary>
public sealed class ScrollContent_TempleItem : ScrollContent<TempleItem> { }
