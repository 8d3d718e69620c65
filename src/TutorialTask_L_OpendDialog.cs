using UnityEngine;

/// <summary>
/// End does nothing for this task.
/// </summary>
public class TutorialTask_L_OpendDialog : BaseTutorialTask {
	
	
	TutorialWindow _window;
	
	public TutorialTask_L_OpendDialog( TutorialTaskType _taskType, string _value )
	: base( _taskType, _value )
	{
		
	}

	/// <summary>
	/// Opens the dialog from the left with the text of the value (a locale key); the dialog reports
	/// the task done once it is in.
	/// </summary>
	protected override void Process()
	{
		_window = Object.FindObjectOfType<TutorialWindow>();
		_window.OpenDialog( taskType, LocalizeMgr.GetLocalizeString( value ) );
	}

	protected override void End()
	{
	}
}
