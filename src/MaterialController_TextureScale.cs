/*
 * Sets a texture property's tiling scale on the shared material, on enable and whenever curScale
 * changes. The first comparison is against zero, so any nonzero scale counts as a change.
 */
using UnityEngine;

[AddComponentMenu("M3/SequenceView/MaterialController/TextureScale")]
public class MaterialController_TextureScale : MaterialController
{
	public Vector2 curScale;
	private Vector2 _oldScale;

	protected override bool OnChangedValue()
	{
		if (_oldScale != curScale)
		{
			_oldScale = curScale;
			return true;
		}

		return false;
	}

	protected override void UpdateValue()
	{
		if (null != _targetMaterial)
		{
			_targetMaterial.SetTextureScale(propertyName, curScale);
		}
	}
}
