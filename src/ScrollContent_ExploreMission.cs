/// <summary>
/// Scroll list of Exploremissionitem items.
/// </summary>
public sealed class ScrollContent_ExploreMission : ScrollContent<Exploremissionitem> { }
