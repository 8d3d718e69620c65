/*
 * Works like the float controller: it writes curValue with SetFloat, so a range property is
 * handled as a plain float on enable and on each change.
 */
using UnityEngine;

[AddComponentMenu("M3/SequenceView/MaterialController/Range")]
public class MaterialController_Range : MaterialController
{
	public float curValue;
	private float _oldValue;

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
			_targetMaterial.SetFloat(propertyName, curValue);
		}
	}
}
