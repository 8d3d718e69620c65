/// <summary>
/// Scroll list of RuneSlotUI items.
/// </summary>
public sealed class ScrollContent_RuneSlotUI : ScrollContent<RuneSlotUI> { }
