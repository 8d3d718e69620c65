/// <summary>
/// Scroll list of ScenarioMapListItem items.
/// </summary>
public sealed class ScrollContent_subScenarioMapListItem : ScrollContent<ScenarioMapListItem> { }
