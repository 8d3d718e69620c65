using UnityEngine;

public partial class TutorialTask_OpenSubWindow : BaseTutorialTask
{
    /// <summary>
    /// Starts as none so the task waits on no sub-window until it is given one to watch.
    /// </summary>
    private SubWindowType _subWindowType = SubWindowType.none;

    public TutorialTask_OpenSubWindow(TutorialTaskType _taskType, string _value) : 
            base(_taskType, _value)
    {}

    /// <summary>
    /// Unsubscribes from the global sub-window event so a finished task no longer reacts to later
    /// openings.
    /// </summary>
    protected override void End()
    {
        UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
    }
}
