using UnityEngine;

/// <summary>
/// 화면을 fadeColor 로 덮는 효과 (intensity 0 ~ 1)
/// </summary>
public sealed class PostEffect_Fade : MonoBehaviour
{
	public Shader	shader;
	public float	intensity	= 1.0f;
	public Color	fadeColor	= Color.black;
}
