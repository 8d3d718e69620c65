                        
/// <summary>
/// Sort key for the mission and achievement comparers: lower values list first, and None goes last.
/// </summary>
public enum MissionAlignType
{
    Default,
    MainStory,
    SubStory,
    DailyMission,
    WeeklyMission,
    Achievement,
    None,
}
