/// <summary>
/// Scroll list of MissionItem items.
/// </summary>
public sealed class ScrollContent_MissionItem : ScrollContent<MissionItem> { }
