using UnityEngine;

/// <summary>
/// Task built without a value; the base receives null.
/// </summary>
public class TutorialTask_Pause : BaseTutorialTask
{
    private TutorialWindow          _window         = null;
    private BattleStage             _battleStage    = null;

    public TutorialTask_Pause(TutorialTaskType _taskType) : 
            base(_taskType, null)
    {}
    
    /// <summary>
    /// Nothing to release here, so ending the task does nothing.
    /// </summary>
    /// <summary>
    /// Pauses the battle under way (if any) for the tutorial.
    /// </summary>
    protected override void Process()
    {
        _window = Object.FindObjectOfType<TutorialWindow>();
        _battleStage = Object.FindObjectOfType<BattleStage>();
        if (null != _battleStage)
        {
            _battleStage.TutorialPause();
        }
        _window.Task(taskType, null);
    }

    protected override void End()
    {}
}
