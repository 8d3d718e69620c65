/// <summary>
/// Scroll list of TempleSubActorCombineItem items.
/// </summary>
public sealed class ScrollContent_TempleActorCombineItem : ScrollContent<TempleSubActorCombineItem> { }
