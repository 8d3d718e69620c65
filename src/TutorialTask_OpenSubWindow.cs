/*
 * Tutorial step that finishes when a chosen sub window opens: Process turns the value into a
 * SubWindowType and subscribes to UIMgr's open event, each opening of that type reports the step
 * to TutorialWindow, and End unsubscribes.
 */
using UnityEngine;

public partial class TutorialTask_OpenSubWindow : BaseTutorialTask
{
    private SubWindowType _subWindowType = SubWindowType.none;

    public TutorialTask_OpenSubWindow(TutorialTaskType _taskType, string _value) : 
            base(_taskType, _value)
    {}

    protected override void Process()
    {
        _subWindowType = Helper_Tutorial.GetSubWindowType(value);
        UIMgr.eventOpenSubWindow += OnOpenSubWindow;
    }

    void OnOpenSubWindow(SubWindowType _type)
    {
        if (_type == _subWindowType)
            Object.FindObjectOfType<TutorialWindow>().Task(taskType, null);
    }

    protected override void End()
    {
        UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
    }
}
