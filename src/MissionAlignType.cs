                        
/// <summary>
/// Alignment groups for missions; compared values order in the declared sequence, from Default to
/// None.
/// </summary>
public enum MissionGroupAlignType
{
    Default,
    MainStory,
    SubStory,
    DailyMission,
    WeeklyMission,
    Achievement,
    None,
}
