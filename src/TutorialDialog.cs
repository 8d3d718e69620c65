/*
 * Tutorial dialog panel. SetDialog stores the task type, caches the parent TutorialWindow, fills
 * the text and help image, and activates the panel. Open then runs Process_Open once, which waits
 * about half a second of unscaled time, enables NextButton and reports the stored task type to the
 * window as done. Close stops that coroutine before it can report, disables the button and hides
 * the panel and help image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialDialog : MonoBehaviour {


	#region reference

	public Text 	 ActorName	   = null;
	public Text		 Text		   = null;
	public TutorialDialogHero HeroImage     = null;
	public Image	HelpImage	   = null;
	public Button	 NextButton    = null;
	public GameObject DialogGroup  = null;

	#endregion

	
	#region value
	private float    DIALOG_MOVE_OFFSET = 1100.0f;

	private Vector2   _goalPos		= Vector2.zero;
	private Vector2   _start        = Vector2.zero;
	private Vector2   _goal         = Vector2.zero;

	private TutorialWindow _window  = null;
	//	local member 
	private IEnumerator _onProcess  = null;
	private TutorialTaskType _taskType = TutorialTaskType.None;
	#endregion


	public void LoadHelpImage(string _path)
	{
		if( null != HelpImage && false == HelpImage.gameObject.activeSelf )
		{
			HelpImage.gameObject.SetActive(true);
		}
		
		HelpImage.GetComponent<UIAssetIcon>().LoadImage(_path, true);
	}

	/// <summary>
	/// Sets the dialog of the task: which side it slides in from, its text and help image.
	/// </summary>
	public void SetDialog( TutorialTaskType _type, Sprite _hero_image, string _text, Sprite _help_image )
	{
		_taskType = _type;

		// The window is looked up in the parents only on the first call and reused afterwards.
		if ( null == _window ) {
			_window = GetComponentInParent<TutorialWindow>();
		}

		if ( null != Text ) {
			Text.text = _text;
		}

		if ( null != HelpImage && null != _help_image ) {
			HelpImage.sprite = _help_image;
			HelpImage.gameObject.SetActive( true );
		}

		if ( false == gameObject.activeSelf ) {
			gameObject.SetActive( true );
		}
	}

	public void Open()
	{
		// Open does nothing while the object is inactive in the hierarchy, because a coroutine
		// cannot start on an inactive GameObject.
		if ( gameObject.activeInHierarchy == false )
			return;

		// A non-null _onProcess means an open is already running, so repeated Open calls are
		// ignored.
		if ( _onProcess == null ) 
		{
			_onProcess = Process_Open();
			StartCoroutine( _onProcess );
		}
	}

	public void Close()
	{
		if ( gameObject.activeInHierarchy == false )
			return;

		// Stopping the running open here keeps it from enabling the button or reporting the task
		// after the close.
		if ( _onProcess != null )
		{
			StopCoroutine( _onProcess );
			_onProcess = null;
		}

		if ( null != NextButton ) {
			NextButton.interactable = false;
		}

		if ( gameObject.activeSelf ) {
			gameObject.SetActive( false );
		}

		HelpImage.gameObject.SetActive(false);
	}

	private IEnumerator Process_Open()
	{

		if ( null != DialogGroup &&  _taskType != TutorialTaskType.None ) {
			switch( _taskType ) {
			// The right dialog starts at x = +1100 and the left one at x = -1100, with y taken
			// from the goal. For example, a goal of (0, 200) gives a right start of (1100, 200).
			case TutorialTaskType.R_OpendDialog:

				_goal  = _goalPos;
				_start = _goal;
				_start.x = DIALOG_MOVE_OFFSET;

		
				break;
			case TutorialTaskType.L_OpendDialog:


				_goal  = _goalPos;
				_start = _goal;
				_start.x = -DIALOG_MOVE_OFFSET;

				break;
			}
		}

		float _facter = 0.0f;
		while ( _facter < 1.0f ) {
			
			// The factor grows by twice the unscaled frame time, so the wait is about 0.5 s
			// whatever Time.timeScale is. At 60 fps that is roughly 30 frames.
			_facter += Time.unscaledDeltaTime * 2.0f;
			_facter  = Mathf.Clamp01( _facter );
			yield return null;
		}

		if ( null != NextButton ) {
			NextButton.interactable = true;
		}

		// The field is cleared before reporting, so a later Open can start a new run.
		_onProcess = null;

		if( null != _window ) {
			_window.Task( _taskType, null );
		}
	}
}
