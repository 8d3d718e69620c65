/// <summary>
/// Scroll list of EndlessTowerLevelListItem items.
/// </summary>
public sealed class ScrollContent_EndlessTowerLevelListItem : ScrollContent<EndlessTowerLevelListItem> { }
