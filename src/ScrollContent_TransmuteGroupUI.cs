/// <summary>
/// Scroll list of AlchemyCombineGroup items.
/// </summary>
public sealed class ScrollContent_TransmuteGroupUI : ScrollContent<AlchemyCombineGroup> { }
