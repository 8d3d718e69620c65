using UnityEngine;

/// <summary>
/// 화면을 흑백으로 (intensity 0 ~ 1)
/// </summary>
public sealed class PostEffect_Grayscale : MonoBehaviour
{
	public Shader	shader;
	public float	intensity	= 1.0f;
}
