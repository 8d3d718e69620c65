/*
 * Tutorial step that, on begin, listens to UIMgr's window-close event and turns its value into a
 * window type. When that window closes, it reports this task done to the TutorialWindow, and End
 * removes the listener.
 */
using UnityEngine;

public partial class TutorialTask_CloseWindow : BaseTutorialTask {

	private WindowType _windowType	=	WindowType.none;

	public TutorialTask_CloseWindow( TutorialTaskType _taskType, string _value )
	: base( _taskType, _value ) {
	}

	protected override void Process() {

		UIMgr.eventCloseWindow += OnCloseWindow;

		_windowType =  Helper_Tutorial.GetWindowType( value );
	}
	
	void OnCloseWindow( WindowType _type ) {
		// Closings of other window types do not complete the step.
		if ( _type == _windowType )
			Object.FindObjectOfType<TutorialWindow>().Task( taskType, null );
	}

	protected override void End() {

		UIMgr.eventCloseWindow -= OnCloseWindow;

	}
}
