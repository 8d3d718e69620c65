/*
 * Shows a loading page that reveals a randomly chosen image with a radial wipe and hides it with
 * the reverse wipe. OpenLoadPage activates the page and starts the fill-up coroutine, which
 * reports the page begun only once the fill reaches 1. CloseLoadPage starts the fill-down
 * coroutine, which then unloads the image, deactivates the page and reports the end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public sealed class LoadPage_Effect : LoadPage
{
	public Image		loadImageTarget;
	[Range(0.1f, 5f)]
	public float		transTime = 0.5f;


	public override bool OpenLoadPage()
	{
		SetActive_LoadPage(true);
		// Without a target image, the page stays active, no transition runs and false is returned.
		if(null != loadImageTarget)
		{
			loadImageTarget.preserveAspect = false;
			loadImageTarget.sprite = LoadRandomImage();
			if(null != loadImageTarget.sprite)
			{
				loadImageTarget.type = Image.Type.Filled;
				loadImageTarget.fillMethod = Image.FillMethod.Radial360;
				// Origin 2 of the Radial360 fill is the top, so the wipe starts at twelve o'clock.
				loadImageTarget.fillOrigin = 2;
				loadImageTarget.fillClockwise = true;
				loadImageTarget.fillAmount = 0f;
			}
			StartCoroutine(OnProcess_Open());
			return true;
		}
		return false;
	}


	public override void CloseLoadPage()
	{
		if(null != loadImageTarget.sprite)
		{
			loadImageTarget.fillClockwise = false;
		}
		StartCoroutine(OnProcess_Close());
	}


	IEnumerator OnProcess_Open()
	{
		if(null != loadImageTarget.sprite)
		{
			float factor = 0f;
			while(factor < 1f)
			{
				// Unscaled time keeps the wipe moving when the time scale is 0. With transTime 0.5
				// at 60 fps, each frame adds about 0.033, and Clamp01 ends the loop at exactly 1.
				factor += (Time.unscaledDeltaTime / transTime);
				factor = ExtendMath.Clamp01(factor);
				loadImageTarget.fillAmount = factor;
				yield return null;
			}
		}

		SendLoadPageBegin();
	}


	IEnumerator OnProcess_Close()
	{
		if(null != loadImageTarget.sprite)
		{
			float factor = 1f;
			while(factor > 0f)
			{
				factor -= (Time.unscaledDeltaTime / transTime);
				factor = ExtendMath.Clamp01(factor);
				loadImageTarget.fillAmount = factor;
				yield return null;
			}
		}

		ClearLoadingImage();
		SetActive_LoadPage(false);
		SendLoadPageEnd();
	}

	void ClearLoadingImage()
	{
		if(null != loadImageTarget)
		{
			Resources.UnloadAsset(loadImageTarget.sprite);
			loadImageTarget.sprite = null;
		}
	}
}
