/*
 * Shows the normal loading page with a random image and a random tooltip, and reports it begun one
 * frame after opening. Closing waits a frame, unloads the image, deactivates the page and reports
 * the end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;


public sealed class LoadPage_Normal : LoadPage
{
	public Image		imageTarget;
	public Text			progressText;
	public Image		progressBar;


	Vector3				_progressBarScale = new Vector3(1f, 1f, 1f);


	public override bool OpenLoadPage()
	{
		// Without an image target, the page is deactivated and false is returned, so no coroutine
		// starts and begin is never reported.
		if(null != imageTarget)
		{
			SetActive_LoadPage(true);
			imageTarget.preserveAspect = false;
			imageTarget.sprite = LoadRandomImage();
			if(null != tooltipText)
			{
				tooltipText.SetLocaleKey(LoadRandomTooltip());
			}
			StartCoroutine(OnProcess_Open());
			return true;
		}
		else
		{
			SetActive_LoadPage(false);
		}
		return false;
	}


	public override void CloseLoadPage()
	{
		StartCoroutine(OnProcess_Close());
	}


	IEnumerator OnProcess_Open()
	{
		yield return null;
		SendLoadPageBegin();
	}


	IEnumerator OnProcess_Close()
	{
		yield return null;

		ClearLoadingImage();
		SetActive_LoadPage(false);
		SendLoadPageEnd();
	}


	void ClearLoadingImage()
	{
		// Both checks cover a missing image component and a sprite that was never loaded.
		if(null != imageTarget && null != imageTarget.sprite)
		{
			Resources.UnloadAsset(imageTarget.sprite);
			imageTarget.sprite = null;
		}
	}

	void SetProgress(float value)
	{
		if(null != progressText)
		{
			float perc = value * 100f;
			progressText.text = ((int)perc).ToString() + "%";
		}

		if(null != progressBar)
		{
			progressBar.fillAmount = value;
		}
	}
}
