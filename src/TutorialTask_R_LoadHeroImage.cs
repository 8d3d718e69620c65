using UnityEngine;

/// <summary>
/// Tutorial task that carries a value string into the base task.
/// </summary>
public class TutorialTask_R_LoadHeroImage : BaseTutorialTask
{
    private TutorialWindow  _window = null;

    public TutorialTask_R_LoadHeroImage(TutorialTaskType _taskType, string _value) : 
            base(_taskType, _value)
    {}

    /// <summary>
    /// Nothing to release here, so ending the task does nothing.
    /// </summary>
    /// <summary>
    /// Shows the hero image of the value (an icon path) on the right of the dialog.
    /// </summary>
    protected override void Process()
    {
        _window = Object.FindObjectOfType<TutorialWindow>();
        _window.LoadHeroImage(false, value);
        _window.Task(taskType, null);
    }

    protected override void End()
    {}
}
