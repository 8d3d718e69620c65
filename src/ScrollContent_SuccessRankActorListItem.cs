/// <summary>
/// Scroll list of SuccessRankActorListItem items.
/// </summary>
public sealed class ScrollContent_SuccessRankActorListItem : ScrollContent<SuccessRankActorListItem> { }
