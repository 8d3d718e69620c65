using UnityEngine;

/// <summary>
/// End does nothing for this task.
/// </summary>
public class TutorialTask_L_LoadHeroImage : BaseTutorialTask {
	
	
	TutorialWindow _window;
	
	public TutorialTask_L_LoadHeroImage( TutorialTaskType _taskType, string _value )
	: base( _taskType, _value )
	{
		
	}
	
	/// <summary>
	/// Shows the hero image of the value (an icon path) on the left of the dialog.
	/// </summary>
	protected override void Process()
	{
		_window = Object.FindObjectOfType<TutorialWindow>();
		_window.LoadHeroImage( true, value );
		_window.Task( taskType, null );
	}

	protected override void End()
	{
	}
}
