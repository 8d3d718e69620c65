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
    /// <summary>
    /// Resumes the battle the tutorial paused.
    /// </summary>
    protected override void Process()
    {
        _window = Object.FindObjectOfType<TutorialWindow>();
        BattleStage battleStage = Object.FindObjectOfType<BattleStage>();
        if (null != battleStage)
        {
            battleStage.TutorialResume();
        }
        _window.Task(taskType, null);
    }

    protected override void End()
    {}
}
