using UnityEngine;

/// <summary>
/// 밝은 곳을 번지게
/// </summary>
public sealed class PostEffect_Bloom : MonoBehaviour
{
	public Shader	fastBloomShader;
	public float	intensity		= 0.75f;
	public float	blurSize		= 1.0f;
	public int		blurIterations	= 1;
}
