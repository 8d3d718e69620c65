/// <summary>
/// Scroll list of CombatPrepareFriendListItem items.
/// </summary>
public sealed class ScrollContent_CombatPrepareFriendListItem : ScrollContent<CombatPrepareFriendListItem> { }
