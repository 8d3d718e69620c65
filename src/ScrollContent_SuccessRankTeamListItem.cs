/// <summary>
/// Scroll list of SuccessRankTeamListItem items.
/// </summary>
public sealed class ScrollContent_SuccessRankTeamListItem : ScrollContent<SuccessRankTeamListItem> { }
