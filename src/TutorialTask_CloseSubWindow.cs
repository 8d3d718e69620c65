/*
 * Tutorial step that, on begin, turns its value into a sub-window type and listens to UIMgr's
 * sub-window-closed event. When that sub-window closes, it reports this task done to the
 * TutorialWindow, and End removes the listener.
 */
using UnityEngine;

public partial class TutorialTask_CloseSubWindow : BaseTutorialTask {

	SubWindowType _subWindowType = SubWindowType.none;
	
	public TutorialTask_CloseSubWindow( TutorialTaskType _taskType, string _value )
	: base( _taskType, _value )
	{
	}
	
	protected override void Process()
	{
		_subWindowType = Helper_Tutorial.GetSubWindowType( value );
		// The handler stays on this static event until End runs.
		UIMgr.eventClosedSubWindow += OnCloseSubWindow;
	}

	void OnCloseSubWindow( SubWindowType _type )
	{
		// Closings of any other sub-window type are ignored.
		if ( _type == _subWindowType )
			Object.FindObjectOfType<TutorialWindow>().Task( taskType, null );
	}

	protected override void End()
	{
		UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
	}
}
