using UnityEngine;

/// <summary>
/// 어안 렌즈처럼 휘게
/// </summary>
public sealed class PostEffect_Fisheye : MonoBehaviour
{
	public Shader	fishEyeShader;
	public float	strengthX	= 0.05f;
	public float	strengthY	= 0.05f;
}
