/*
 * Tutorial step that highlights a scene object and waits for a touch. On begin, it finds the
 * object by the path in value and, if the object is missing, finishes at once. Otherwise it places
 * the object's canvas, makes a copy and gives the copy to the window as the button. On a touch, it
 * plays the original's click and reports the step done with the copy. End stops listening to
 * touches.
 */
using UnityEngine;

public class TutorialTask_HighlightObject : BaseTutorialTask
{
	private GameObject      _go       = null;
	private GameObject      _copy     = null;
	private TutorialWindow	_window   = null;

	public TutorialTask_HighlightObject( TutorialTaskType _taskType, string _value ) : base ( _taskType, _value )
	{
    }

	/// <summary>
	/// Raises a copy of the object named by value above the overlay and waits for a touch on the
	/// window.
	/// </summary>
	protected override void Process()
	{
		_window = Object.FindObjectOfType<TutorialWindow>();
		_window.eventWaitInputTouch += OnTouch;

		_go = GameObject.Find( value );
		// The touch handler stays subscribed here, but OnTouch returns early because _go is null.
		if ( null == _go )
		{
			_window.Task( taskType, null );
			return;
		}

		_window.FindCanvas( _go, true );
		_copy = Object.Instantiate( _go ) as GameObject;
		_window.SetButtonObject( _copy );
	}

	protected override void End()
	{
		_window.eventWaitInputTouch -= OnTouch;
	}
	
	public void OnTouch()
	{
		if ( null == _go ) {
			return;
		}

		if ( null != _window ) 
		{
			// Only objects whose path contains "Tutorial_HighLight" are hidden after the touch.
			if ( value.Contains( "Tutorial_HighLight" ) && _go.activeSelf ) 
			{
				_go.SetActive( false );
			}


			var _eventTrigger = _go.GetComponentInChildren< UnityEngine.EventSystems.EventTrigger >();
			if ( null !=  _eventTrigger ) {

				
				// The click is passed to the original object's EventTrigger with null event data,
				// so its click entries run as if pressed.
				_eventTrigger.OnPointerClick( null );
			}

			//disable images  child
			
			var _img  = _go.GetComponentInChildren< UnityEngine.UI.Image>();
			// GetComponentInChildren also checks the object itself and returns only the first
			// Image found, so only that one is disabled.
			if ( null !=  _img && _img.enabled ) 
			{
				_img.enabled = false;
			}			

            _window.Task(taskType, _copy);
		}
	}
}
