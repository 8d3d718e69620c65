/// <summary>
/// Scroll list of Assessmentlistitem items.
/// </summary>
public sealed class ScrollContent_AssessmentUI : ScrollContent<Assessmentlistitem> { }
