/// <summary>
/// Scroll list of MyFriendListItem items.
/// </summary>
public sealed class ScrollContent_FriendListItem : ScrollContent<MyFriendListItem> { }
