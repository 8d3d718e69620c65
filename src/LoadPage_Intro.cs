/*
 * Drives the intro loading page. Opening resets alpha, progress and description, picks a random
 * localized tooltip from tooltipLocaleKeyList, then fades the page in and reports it begun.
 * Closing fades it out, deactivates it and reports the end. The helpers below update the
 * percentage label and the fill bars for overall and download progress, and each skips any
 * unassigned UI reference.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Rendering;


public sealed class LoadPage_Intro : LoadPage
{
	public Text				descriptionText;
	public Text				progressText;
	public GameObject		progress;
	public Image			progressBar;
	public RectTransform	progressLine;
	public GameObject		downloadProgress;
	public Image			downloadProgressBar;
	public RectTransform	downloadProgressLine;
	public List<string>		tooltipLocaleKeyList;
	public Text			txtBuildVersion;

	[Range(0.1f, 5f)]
	public float			transTime = 0.5f;


	Vector3				_progressBarScale = new Vector3(1f, 1f, 1f);


	public override bool OpenLoadPage()
	{
		SetActive_LoadPage(true);
		SetAlpha(0f);
		SetProgress(0f);
		SetDescription(string.Empty);
		if(null != tooltipText)
		{
			tooltipText.SetLocaleKey(LoadRandomLocalToltip(tooltipLocaleKeyList));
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
		float fAlpha = 0f;
		while(fAlpha < 1f)
		{
			// Unscaled time keeps the fade running even while the time scale is 0.
			fAlpha += (Time.unscaledDeltaTime / transTime);
			SetAlpha(fAlpha);
			yield return null;
		}
		SendLoadPageBegin();
	}


	IEnumerator OnProcess_Close()
	{
		float fAlpha = 1f;
		while(fAlpha > 0f)
		{
			fAlpha -= (Time.unscaledDeltaTime / transTime);
			SetAlpha(fAlpha);
			yield return null;
		}

		SetActive_LoadPage(false);
		SendLoadPageEnd();
	}


	void SetDescription(string desc)
	{
		if(null != descriptionText)
		{
			descriptionText.text = desc;
		}
	}

	void SetProgress(float value)
	{
		if(null != progressText)
		{
			float perc = value * 100f;
			// The cast truncates toward zero, so 0.999 shows 99% and only a value of 1 shows 100%.
			progressText.text = ((int)perc).ToString() + "%";
		}

		if(null != progressBar)
		{
			progressBar.fillAmount = value;
		}
	}

	void SetDownloadProgress(float value)
	{
		// The download bar is visible only strictly between 0 and 1, so it stays hidden both
		// before a download starts and once it completes.
		bool isShowDownloadBar = (0f < value && value < 1f ? true : false);
		SetShowDownloadProgress(isShowDownloadBar);

		if(null != downloadProgressBar)
		{
			downloadProgressBar.fillAmount = value;
		}
	}

	void SetShowDownloadProgress(bool isShow)
	{
		if(null != downloadProgress)
		{
			downloadProgress.SetActive(isShow);
		}
	}

	void SetActiveDownloadBar(bool isShow)
	{
		if(null != progress)
		{
			progress.SetActive(isShow);
		}
	}
}
