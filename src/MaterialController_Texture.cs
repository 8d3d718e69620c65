/*
 * Assigns textureTarget to a texture property of the shared material, on enable and whenever the
 * assigned texture changes. A null texture is passed straight to SetTexture.
 */
using UnityEngine;

[AddComponentMenu("M3/SequenceView/MaterialController/Texture")]
public class MaterialController_Texture : MaterialController
{
	public Texture textureTarget;
	private Texture _oldtextureTarget;

	protected override bool OnChangedValue()
	{
		if (_oldtextureTarget != textureTarget)
		{
			_oldtextureTarget = textureTarget;
			return true;
		}

		return false;
	}

	protected override void UpdateValue()
	{
		if (null != _targetMaterial)
		{
			_targetMaterial.SetTexture(propertyName, textureTarget);
		}
	}
}
