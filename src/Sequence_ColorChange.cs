/*
 * Applies goalColor to the scene ambient light whenever it changes. Disabling resets the light to
 * white, not to the colour read at enable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Sequence_ColorChange : SequenceEffect
{
	public Color goalColor;
	private Color _curColor;

	void OnEnable()
	{
		_curColor = RenderSettings.ambientLight;
	}

	void OnDisable()
	{
		RenderSettings.ambientLight = Color.white;
	}

	void Update()
	{
		if (_curColor != goalColor)
		{
			_curColor = goalColor;
			RenderSettings.ambientLight = goalColor;
		}
	}
}
