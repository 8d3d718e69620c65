/// <summary>
/// Scroll list of ExploreProcessingitem items.
/// </summary>
public sealed class ScrollContent_ExploreProcessing : ScrollContent<ExploreProcessingitem> { }
