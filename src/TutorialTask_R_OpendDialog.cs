using UnityEngine;

/// <summary>
/// Tutorial task that carries a value string into the base task.
/// </summary>
public class TutorialTask_R_OpendDialog : BaseTutorialTask 
{
    private TutorialWindow      _window     = null;

    public TutorialTask_R_OpendDialog(TutorialTaskType _taskType, string _value) : 
        base(_taskType, _value)
    {}
    
    /// <summary>
    /// Nothing to release here, so ending the task does nothing.
    /// </summary>
    /// <summary>
    /// Opens the dialog from the right with the text of the value (a locale key); the dialog reports
    /// the task done once it is in.
    /// </summary>
    protected override void Process()
    {
        _window = Object.FindObjectOfType<TutorialWindow>();
        _window.OpenDialog(taskType, LocalizeMgr.GetLocalizeString(value));
    }

    protected override void End()
    {}
}
