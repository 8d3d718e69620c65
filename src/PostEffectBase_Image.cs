using UnityEngine;

/// <summary>
/// 카메라 화면 효과의 바탕 : shader 로 만든 재질로 화면을 다시 그린다
/// </summary>
public abstract class PostEffectBase_Image : MonoBehaviour
{
	public Shader shader;

	private Material _material;

	protected Material material
	{
		get
		{
			if (null == _material && null != shader)
			{
				_material = new Material(shader);
			}
			return _material;
		}
	}

	// 중심(center)과 반지름(radius) 안을 angle 만큼 비틀어 그린다. 재질이 없으면 그대로 옮긴다
	protected static void RenderDistortion(Material _material, RenderTexture _source, RenderTexture _destination, float _angle, Vector2 _center, Vector2 _radius)
	{
		if (null == _material)
		{
			Graphics.Blit(_source, _destination);
			return;
		}

		_material.SetFloat("_CenterX", _center.x);
		_material.SetFloat("_CenterY", _center.y);
		_material.SetFloat("_RadiusX", _radius.x);
		_material.SetFloat("_RadiusY", _radius.y);
		_material.SetFloat("_Angle", _angle * Mathf.Deg2Rad);
		Graphics.Blit(_source, _destination, _material);
	}
}
