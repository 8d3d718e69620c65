/// <summary>
/// Scroll content typed to beginner gift list items, adding no members.
/// </summary>
public sealed class ScrollContent_BeginnerGift : ScrollContent<BeginnerGiftListItem> { }
