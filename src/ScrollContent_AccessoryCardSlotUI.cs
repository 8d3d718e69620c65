/// <summary>
/// Scroll list of AccessoryCardSlotUI items.
/// </summary>
public sealed class ScrollContent_AccessoryCardSlotUI : ScrollContent<AccessoryCardSlotUI> { }
