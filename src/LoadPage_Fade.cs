/*
 * Fades a loading page in over transTime seconds of unscaled time and reports it begun, then on
 * close fades it out, deactivates it and reports the end.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadPage_Fade : LoadPage
{
	[Range(0.1f, 5f)]
	public float		transTime = 0.3f;


	public override bool OpenLoadPage()
	{
		SetActive_LoadPage(true);
		SetAlpha(0f);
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
			// With transTime 0.3 at 60 fps, each frame adds about 0.056, so the fade takes roughly
			// 18 frames.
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
}
