/// <summary>
/// Scroll list of DailyDungeonLevelToggle items.
/// </summary>
public sealed class ScrollContent_DailyDungeonLevel : ScrollContent<DailyDungeonLevelToggle> { }
