using UnityEngine;

/// <summary>
/// Marks the end of the tutorial sequence; it holds no state to release.
/// </summary>
public class TutorialTask_TutorialEnd : BaseTutorialTask
{
    public TutorialTask_TutorialEnd(TutorialTaskType _taskType) :
            base(_taskType, null)
    {}

    /// <summary>
    /// The last step: it ends at once, which finishes the tutorial.
    /// </summary>
    protected override void Process()
    {
        Object.FindObjectOfType<TutorialWindow>().Task(taskType, null);
    }

    protected override void End()
    {
    }
}
