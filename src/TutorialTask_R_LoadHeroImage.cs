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
    protected override void End()
    {}
}
