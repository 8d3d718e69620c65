using UnityEngine;

/// <summary>
/// 화면 흐림
/// </summary>
public sealed class PostEffect_Blur : MonoBehaviour
{
	public Shader	blurShader;
	/// <summary>
	/// Unity keeps values saved in scenes and prefabs; these initializers only seed newly added
	/// components.
	/// </summary>
	public int		downsample		= 1;
	public float	blurSize		= 2.0f;
	public int		blurIterations	= 2;
}
