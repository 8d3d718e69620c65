/*
 * Scales a RectTransform between startScale and 1 to animate a window opening or closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindowEffect_Scale : MonoBehaviour
{
	public RectTransform				effectTransform;
	
	public float						startScale				= 0.3f;
	
	float								_startScale				= 0.0f;
	float								_goalScale				= 0.0f;

	public void InitScale(bool _isOpen)
	{
		// Sets the starting scale at once, with no animation: startScale when opening and 1 when
		// closing.
		_startScale  = (_isOpen) ? startScale : 1.0f;
		SetScale(_startScale);
	}

	public void Init(bool _isOpen)
	{
		_startScale = (_isOpen) ? startScale : 1.0f;
		_goalScale = (_isOpen) ? 1.0f : startScale;

		StartCoroutine(ScaleEffectProcess());
	}

	public IEnumerator ScaleEffectProcess()
	{
		float factor = 0.0f;

		while (true)
		{
			// Each frame's step is capped at 0.05 s and factor grows ten times as fast, so the
			// tween takes about 0.1 s of frame time and at least two frames. A 0.2 s frame adds
			// only 0.5.
			float _delta_time = (Time.deltaTime > 0.05f) ? 0.05f : Time.deltaTime;
			factor += (_delta_time * 10.0f);
			factor = ExtendMath.Clamp01(factor);

			SetScale(ExtendMath.EaseInCirc(_startScale, _goalScale, factor));

			if (factor >= 1.0f)
				break;
			yield return null;
		}
	}
	public void SetScale(float _scale)
	{
		if (null != effectTransform)
		{
			effectTransform.localScale = new Vector3(_scale, _scale, 1.0f);
		}
	}
}
