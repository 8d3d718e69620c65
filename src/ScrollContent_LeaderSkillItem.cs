/// <summary>
/// Scroll list of LeaderSkillItem items.
/// </summary>
public sealed class ScrollContent_LeaderSkillItem : ScrollContent<LeaderSkillItem> { }
