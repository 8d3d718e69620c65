/// <summary>
/// Scroll list of EndlessTowerDropInfoItem items.
/// </summary>
public sealed class ScrollContent_EndlessTowerDropInfoItem : ScrollContent<EndlessTowerDropInfoItem> { }
