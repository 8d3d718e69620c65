/*
 * Tutorial step that waits for a window: Process turns the value into a WindowType and listens to
 * UIMgr.eventOpenWindow, an opening of that type reports the step done to TutorialWindow, and End
 * removes the handler.
 */
using UnityEngine;

public partial class TutorialTask_OpenWindow : BaseTutorialTask 
{
    private WindowType _windowType = WindowType.none;

    public TutorialTask_OpenWindow(TutorialTaskType _taskType, string _value) : 
            base(_taskType, _value)
    {}

    protected override void Process()
    {
        _windowType = Helper_Tutorial.GetWindowType(value);
        UIMgr.eventOpenWindow += OnOpenWindow;
    }

    void OnOpenWindow(WindowType _type)
    {
        if (_type == _windowType)
            Object.FindObjectOfType<TutorialWindow>().Task(taskType, null);
    }

    protected override void End()
    {
        UIMgr.eventOpenWindow -= OnOpenWindow;
    }
}
