using UnityEngine;

/// <summary>
/// Marks the end of the tutorial sequence; it holds no state to release.
/// </summary>
public class TutorialTask_TutorialEnd : BaseTutorialTask
{
    public TutorialTask_TutorialEnd(TutorialTaskType _taskType) :
            base(_taskType, null)
    {}

    protected override void End()
    {
    }
}
