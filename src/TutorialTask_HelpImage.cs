using UnityEngine;

/// <summary>
/// End does nothing for this task.
/// </summary>
public class TutorialTask_HelpImage : BaseTutorialTask {
	

	TutorialWindow _window = null;

	public TutorialTask_HelpImage( TutorialTaskType _taskType, string _value )
	: base( _taskType, _value )
	{
	}
	
	
	/// <summary>
	/// Shows the help image of the value (an icon path) on the dialog.
	/// </summary>
	protected override void Process()
	{
		_window = Object.FindObjectOfType<TutorialWindow>();
		if ( null != _window.Dialog )
		{
			_window.Dialog.LoadHelpImage( value );
		}
		_window.Task( taskType, null );
	}

	protected override void End()
	{
	}
}
