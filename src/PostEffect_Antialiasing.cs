using UnityEngine;

/// <summary>
/// 화면 가장자리 계단 줄이기
/// </summary>
public sealed class PostEffect_Antialiasing : MonoBehaviour
{
	public Shader	ssaaShader;
}
