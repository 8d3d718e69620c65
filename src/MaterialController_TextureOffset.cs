/*
 * Sets a texture property's offset on the shared material, on enable and whenever curOffset
 * changes. The comparison uses Vector2 equality, which treats tiny differences as equal.
 */
using UnityEngine;

[AddComponentMenu("M3/SequenceView/MaterialController/TextureOffset")]
public class MaterialController_TextureOffset : MaterialController
{
	public Vector2 curOffset;
	private Vector2 _oldOffset;

	protected override bool OnChangedValue()
	{
		if (_oldOffset != curOffset)
		{
			_oldOffset = curOffset;
			return true;
		}

		return false;
	}

	protected override void UpdateValue()
	{
		if (null != _targetMaterial)
		{
			_targetMaterial.SetTextureOffset(propertyName, curOffset);
		}
	}
}
