/// <summary>
/// Scroll list of ServerSelectListItem items.
/// </summary>
public sealed class ScrollContent_ServerSelectListItem : ScrollContent<ServerSelectListItem> { }
