/*
 * Shows the lobby loading page with a random image and zeroed progress, then reports it begun one
 * frame later. On close it waits a frame, unloads the image, deactivates the page and reports the
 * end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;


public sealed class LoadPage_Lobby : LoadPage
{
	public Image		imageTarget;
	public Text			progressText;
	public Image		progressBar;


	Vector3				_progressBarScale = new Vector3(1f, 1f, 1f);


	public override bool OpenLoadPage()
	{
		SetActive_LoadPage(true);
		SetProgress(0f);
		if(null != imageTarget)
		{
			imageTarget.sprite = LoadRandomImage();
		}
		StartCoroutine(OnProcess_Open());
		return true;
	}


	public override void CloseLoadPage()
	{
		StartCoroutine(OnProcess_Close());
	}


	IEnumerator OnProcess_Open()
	{
		// Begin is reported on the next frame rather than during OpenLoadPage itself.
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
		if(null != imageTarget && null != imageTarget.sprite)
		{
			// Unloading frees the sprite loaded in OpenLoadPage, and clearing the reference keeps
			// the unloaded asset off the image.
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
