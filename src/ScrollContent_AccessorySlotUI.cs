/// <summary>
/// Scroll list of AccessorySlotUI items.
/// </summary>
public sealed class ScrollContent_AccessorySlotUI : ScrollContent<AccessorySlotUI> { }
