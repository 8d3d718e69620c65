/// <summary>
/// Scroll list of RuneCardSlotUI items.
/// </summary>
public sealed class ScrollContent_RuneCardSlotUI : ScrollContent<RuneCardSlotUI> { }
