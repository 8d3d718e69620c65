/*
 * Shows a sign-in indicator: OnEnable hides _GoogleImage, and OnChangedLoginState drives the
 * Google bool on _GoogleGroup.
 */
using UnityEngine;

public class LobbyGPGS : MonoBehaviour
{
	public GameObject			_GoogleImage;
	public Animator				_GoogleGroup;	

	private bool				aniLoginState = false;

	private int					FrameUpdate = 0;
	private bool				IsLoad = false;
	private int					nFrameCount = 0;

	#region MONOBEHAVIOUR ENABLE&DISABLE
	void OnEnable ()
	{
		UIMgr.SetActive(_GoogleImage, false);

	}

	void OnDisable()
	{
	}
	#endregion

	void OnChangedLoginState (bool _isLogin)
	{
		if (Debug.isDebugBuild) Debug.Log ("Login Success");

		// Only a change of state reaches the animator, so repeated reports of the same state do
		// nothing.
		if(aniLoginState != _isLogin) {
			aniLoginState = _isLogin;
			if(null != _GoogleGroup)
			{
				_GoogleGroup.SetBool ("Google",aniLoginState);
			}
		}
	}
}
