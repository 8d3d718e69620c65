/// <summary>
/// Scroll list of LevelupPackageItem items.
/// </summary>
public sealed class ScrollContent_LevelupPackage : ScrollContent<LevelupPackageItem> { }
