/// <summary>
/// Scroll list of CartoonRepeatListItem items.
/// </summary>
public sealed class ScrollContent_CartoonRepeatListItem : ScrollContent<CartoonRepeatListItem> { }
