/// <summary>
/// Scroll list of ArenaRecordListItem items.
/// </summary>
public sealed class ScrollContent_ArenaRecordListItem : ScrollContent<ArenaRecordListItem> { }
