/*
 * Tutorial step for touching an object, built from a task type and a value like the other steps;
 * its End has nothing to release.
 */
using UnityEngine;

public class TutorialTask_TouchObject : BaseTutorialTask
{
    private GameObject      _go         = null;
    private GameObject      _copy       = null;
    private TutorialWindow  _window     = null;
    private string          objectName  = string.Empty;

    public TutorialTask_TouchObject(TutorialTaskType _taskType, string _value) : 
        base(_taskType, _value)
    {}

    protected override void End()
    {}
}
