/// <summary>
/// Scroll list of FriendInfo items.
/// </summary>
public sealed class ScrollContent_FriendInfo : ScrollContent<FriendInfo> { }
