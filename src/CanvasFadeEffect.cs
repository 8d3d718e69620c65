/*
 * Shows a CanvasGroup once: it fades in, holds, then fades out, calling the optional callbacks
 * from SetCallback after each fade. StartFadeProcess runs this in a coroutine, and ForceOut stops
 * it and fades out from whatever alpha has been reached. Timing uses unscaled time, so the effect
 * keeps running while Time.timeScale is 0.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(CanvasGroup))]
public class CanvasFadeEffect : MonoBehaviour
{
	[Range(0.1f, 10f)]
	public float fadeInTransTime = 1f;
	[Range(0.1f, 10f)]
	public float fixedTime = 3f;		//표시 시간
	[Range(0.1f, 10f)]
	public float fadeOutTransTime = 1f;

	CanvasGroup _canvasGroup;

	Action _completeFadeInFunc;
	Action _completeFadeOutFunc;

	IEnumerator _processFade;
	IEnumerator _processForceOut;  

	void Awake()
	{
		_canvasGroup = GetComponent<CanvasGroup>();
		// Starts hidden so nothing shows before the first fade-in.
		_canvasGroup.alpha = 0f;
	}


	void OnDisable()
	{
		// Deactivating the GameObject stops its coroutines; clearing the handles lets the next
		// StartFadeProcess or ForceOut start again.
		_processFade = null;
		_processForceOut = null;
	}


	public void SetCallback(Action _complete_fade_in, Action _complete_fade_out)
	{
		_completeFadeInFunc = _complete_fade_in;
		_completeFadeOutFunc = _complete_fade_out;
	}


	public void StartFadeProcess()
	{
		if (null == _processFade)
		{
			// Coroutines cannot start on an inactive GameObject, so it is switched on first.
			if(false == gameObject.activeSelf)
				gameObject.SetActive(true);

			_processFade = OnProcess_Fade();
			StartCoroutine(_processFade);
		}
	}

	public void ForceOut()
	{
		if (null == _processForceOut)
		{
			StopFadeProcess();

			_processForceOut = OnProcess_ForceOut();  
			StartCoroutine(_processForceOut);
		}
	}
	
	
	void StopFadeProcess()
	{
		if(null != _processFade)
		{
			StopCoroutine(_processFade);
			_processFade = null;
		}
	}


	IEnumerator OnProcess_Fade()
	{
		float _start = _canvasGroup.alpha;
		float _factor = 0f;

		while (_factor < 1f)
		{
			// Example: with fadeInTransTime 1 and frames of 0.25 s, the factor steps 0.25, 0.5,
			// 0.75, 1 and the loop ends after four frames.
			_factor += (Time.unscaledDeltaTime / fadeInTransTime);
			_factor = ExtendMath.Clamp01(_factor);
			_canvasGroup.alpha = ExtendMath.Lerp(_start, 1f, _factor);
			yield return null;
		}

		if (null != _completeFadeInFunc)
		{
			_completeFadeInFunc();
		}

		if(fixedTime > 0f)
		{
			yield return new WaitForSecondsRealtime(fixedTime);
		}

		_factor = 0f;
		while (_factor < 1f)
		{
			_factor += (Time.unscaledDeltaTime / fadeOutTransTime);
			_factor = ExtendMath.Clamp01(_factor);
			_canvasGroup.alpha = ExtendMath.Lerp(1f, 0f, _factor);
			yield return null;
		}

		if (null != _completeFadeOutFunc)
		{
			_completeFadeOutFunc();
		}

		_processFade = null;
	}
	

	IEnumerator OnProcess_ForceOut()
	{
		float _start = _canvasGroup.alpha;
		float _factor = 0f;

		while (_factor < 1f)
		{
			_factor += (Time.unscaledDeltaTime / fadeOutTransTime);
			_factor = ExtendMath.Clamp01(_factor);
			_canvasGroup.alpha = ExtendMath.Lerp(_start, 0f, _factor);
			yield return null;
		}
		if (null != _completeFadeOutFunc)
		{
			_completeFadeOutFunc();
		}
		
		_processForceOut = null;
	}
}
