/*
 * Logo scene behaviour: it waits until DownloadMgr reports its assets initialised or ready, then
 * polls every frame until the download starts. Once progress reaches 100%, it sets the screen
 * orientation and either plays the logo clip from SystemMgr or runs the fade. When the fade
 * completes, an escape handler is pushed, so Back clears this state and goes to game
 * initialisation. Disabling the object pops that handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class Logo : MonoBehaviour, IPointerClickHandler
{
	public Image _LogoImage;

	public CanvasFadeEffect fadeProcess;

	bool _isCompleteFadeIn;
	private bool useGoogleSplash = true;

	void Start()
	{
		StartCoroutine(PlayMovie());
	}

	IEnumerator PlayMovie()
	{
		yield return null;
		//checking asset bundle 
		while (DownloadMgr.Instance.InitAssetLength == false && DownloadMgr.Instance.DownloadReady == false)
		{

			yield return null;

		}



		// This loop runs once per frame until DownloadStart turns true, so the steps inside can
		// repeat across frames.
		while(DownloadMgr.Instance.DownloadStart == false)
		{
			if(true == useGoogleSplash)
			{
				// Progress is scaled to a percent and truncated. For example, 0.995 gives 99 and
				// waits; 1.0 gives 100 and passes.
				if(100 <= (int)(DownloadMgr.Instance._progried * 100.0f) )
				{
					yield return null;
					
					GameSetting.ScreenOrientationGameSet();
					
					//google log en
					if(SystemMgr.Instance.LogoViewClipAD != null)
					{
						MobilePlatform.Instance.LogoVidoeClipVisible();
						
						// If the clip's Play throws, the exception is swallowed and polling goes
						// on.
						try
						{
							SystemMgr.Instance.LogoViewClipAD.Play();
						}
						catch (System.Exception)
						{

						}
					}
					else
					{
						if(fadeProcess != null)
						{
							fadeProcess.SetCallback(OnCompleteFadeIn, null);
							fadeProcess.StartFadeProcess();
						}
					}
				}
			}

			yield return null;
		}
	}

	void OnDisable()
	{
		Clear();
	}

	void OnCompleteFadeIn()
	{
		// Back is only handled after the fade has finished.
		GameMgr.PushEscapeFunc(OnEscapeProcess);

		_isCompleteFadeIn = true;


	}

	void OnEscapeProcess()
	{
		Clear();

		LoadScene.GotoGameInitialize();
	}

	/// <summary>
	/// Clear drops the fade callback and pops the escape handler, so neither stays registered after
	/// this object is disabled or leaves.
	/// </summary>
	void Clear()
	{
		_isCompleteFadeIn = false;
		
		if(null != fadeProcess)
			fadeProcess.SetCallback(null, null);
		
		GameMgr.PopEscapeFunc(OnEscapeProcess);
	}

	void OnApplicationPause ( bool pauseStatus  )
	{
		
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Debug.Log ("on click !");
	}


}
