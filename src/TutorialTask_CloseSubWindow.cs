using UnityEngine;

public partial class TutorialTask_CloseSubWindow : BaseTutorialTask {

	SubWindowType _subWindowType = SubWindowType.none;
	
	public TutorialTask_CloseSubWindow( TutorialTaskType _taskType, string _value )
	: base( _taskType, _value )
	{
	}
	
	protected override void End()
	{
		// Unsubscribing lets this task stop receiving close events once it ends.
		UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
	}
}
