/// <summary>
/// Scroll list of ScenarioMapListItem items.
/// </summary>
public sealed class ScrollContent_ScenarioMapListItem : ScrollContent<ScenarioMapListItem> { }
