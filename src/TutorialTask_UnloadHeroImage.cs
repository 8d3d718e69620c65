/*
 * Tutorial step that removes the dialog's hero image through TutorialWindow and reports itself
 * done at once, so the next step begins within the same call; End has nothing to release.
 */
using UnityEngine;

public class TutorialTask_UnloadHeroImage : BaseTutorialTask
{
    private TutorialWindow  _window     = null;

    public TutorialTask_UnloadHeroImage(TutorialTaskType _taskType, string _value) : 
            base(_taskType, _value)
    {}

    protected override void Process()
    {
        _window = Object.FindObjectOfType<TutorialWindow>();
        _window.UnloadHeroImage();
        _window.Task(taskType, null);
    }

    protected override void End()
    {}
}
