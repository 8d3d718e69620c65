using UnityEngine;

/// <summary>
/// Task built without a value; the base receives null.
/// </summary>
public class TutorialTask_Resume : BaseTutorialTask
{
    private TutorialWindow          _window         = null;

    public TutorialTask_Resume(TutorialTaskType _taskType) : 
            base(_taskType, null)
    {}
    
    /// <summary>
    /// Nothing to release here, so ending the task does nothing.
    /// </summary>
    protected override void End()
    {}
}
