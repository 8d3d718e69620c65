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

	protected override void End()
	{
	}
}
