/// <summary>
/// Scroll list of ActorCardSlotUI items.
/// </summary>
public sealed class ScrollContent_ActorCardSlotUI : ScrollContent<ActorCardSlotUI> { }
