/*
 * Applies goalIntensity to the scene ambient intensity whenever it changes and resets it to 1 on
 * disable. Enable reads the current intensity first, so a goal equal to it writes nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Sequence_DarkChange : SequenceEffect
{
	[Range(0.0f, 20.0f)]
	public float goalIntensity;
	private float _curIntensity = 1.0f;

	void OnEnable()
	{
		_curIntensity = RenderSettings.ambientIntensity;
	}

	void OnDisable()
	{
		RenderSettings.ambientIntensity = 1.0f;
	}

	void Update()
	{
		if (_curIntensity != goalIntensity)
		{
			_curIntensity = goalIntensity;
			RenderSettings.ambientIntensity = goalIntensity;
		}
	}
}
