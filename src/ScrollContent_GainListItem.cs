/// <summary>
/// Scroll list of GainListItem items.
/// </summary>
public sealed class ScrollContent_GainListItem : ScrollContent<GainListItem> { }
