/// <summary>
/// Scroll list of GainListItem items.
/// </summary>
public sealed class ScrollContent_MailboxListItem : ScrollContent<GainListItem> { }
