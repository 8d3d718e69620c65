/*
 * Tutorial step that, on begin, finds the scene's TutorialWindow and asks it to close the dialog
 * for this task's type. Its end step does nothing.
 */
using UnityEngine;

public class TutorialTask_CloseDialog : BaseTutorialTask 
{
	TutorialWindow _window  = null;

	public TutorialTask_CloseDialog( TutorialTaskType _taskType, string _value )
	: base( _taskType, _value )
	{
	}
	
	protected override void Process()
	{
		_window = Object.FindObjectOfType<TutorialWindow>();
		_window.CloseDailog( taskType );
	}

	protected override void End()
	{
	}
}
