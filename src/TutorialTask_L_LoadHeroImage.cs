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
	
	protected override void End()
	{
	}
}
