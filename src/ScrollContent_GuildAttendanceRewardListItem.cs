/// <summary>
/// Scroll list of GuildAttendanceRewardListItem items.
/// </summary>
public sealed class ScrollContent_GuildAttendanceRewardListItem : ScrollContent<GuildAttendanceRewardListItem> { }
