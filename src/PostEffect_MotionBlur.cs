using UnityEngine;

/// <summary>
/// 이전 화면을 남겨 흐리게 (blurAmount 0 ~ 1)
/// </summary>
public sealed class PostEffect_MotionBlur : MonoBehaviour
{
	public Shader	shader;
	public float	blurAmount	= 0.8f;
}
