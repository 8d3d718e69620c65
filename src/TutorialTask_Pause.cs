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
    protected override void End()
    {}
}
