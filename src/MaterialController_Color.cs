/*
 * Sets a colour property on the shared material. _oldValue starts at the default colour, so Update
 * skips a colour equal to it, though OnEnable still applies it.
 */
using UnityEngine;

[AddComponentMenu("M3/SequenceView/MaterialController/Color")]
public class MaterialController_Color : MaterialController
{
	public Color curValue;
	private Color _oldValue;

	protected override bool OnChangedValue()
	{
		if (_oldValue != curValue)
		{
			_oldValue = curValue;
			return true;
		}

		return false;
	}

	protected override void UpdateValue()
	{
		if (null != _targetMaterial)
		{
			_targetMaterial.SetColor(propertyName, curValue);
		}
	}
}
