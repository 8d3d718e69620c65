/*
 * Hero portrait beside the tutorial dialog, with a left and a right image. UnloadImage frees the
 * image on the side given by the stored task type, stops any running move, hides both images and
 * reports UnloadHeroImage to the window if one is cached. Process_Open slides the _move object's
 * RectTransform from _start to _goal over about 0.1 s of unscaled time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialDialogHero : MonoBehaviour 
{
	public Image	L_HeroImage	 = null;
	public Image	R_HeroImage  = null;
	public Text		ActorName	 = null;

	private 	float IMAGE_MOVE_OFFSET = 270.0f;
	private TutorialTaskType _taskType = TutorialTaskType.None;   

	private Vector2   l_goal     = Vector2.zero;
	private Vector2   r_gaal     = Vector2.zero;

	private Vector2   _start     = Vector2.zero;
	private Vector2   _goal      = Vector2.zero;

	private GameObject _move     = null;
	private TutorialWindow _window = null;

	//	local member 
	private IEnumerator	_process = null;
	public void UnloadImage()
	{
		// Only the side matching the stored type is unloaded; for any other type, the step is
		// skipped and both images are still hidden.
		switch( _taskType ) {
		case TutorialTaskType.R_LoadHeroImage:
			R_HeroImage.GetComponent<UIAssetIcon> ().UnloadImage ();
			break;
		case TutorialTaskType.L_LoadHeroImage:
			L_HeroImage.GetComponent<UIAssetIcon> ().UnloadImage ();
			break;
		}

		if ( _process != null ) {
			StopCoroutine( _process );
			_process = null;
		}

		L_HeroImage.gameObject.SetActive( false );
		R_HeroImage.gameObject.SetActive( false );

		if ( null != _window ) {
			_window.Task( TutorialTaskType.UnloadHeroImage, null );
		}
	}

	public void ShowImage()
    {
    }

	public IEnumerator Process_Open()
	{
		float _facter = 0.0f;
		while ( _facter < 1.0f ) {
			
			// The factor grows by ten times the unscaled frame time, so the slide takes about 0.1
			// s, roughly 6 frames at 60 fps. Each frame places the object at the lerp for the
			// current factor.
			_facter += Time.unscaledDeltaTime * 10.0f;
			_facter  = Mathf.Clamp01( _facter );
			if ( _move != null ) {
				_move.GetComponent< RectTransform >().anchoredPosition = ExtendMath.Lerp( _start, _goal, _facter );
			}
			yield return null;
		}
	}
}
