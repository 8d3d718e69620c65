using UnityEngine;

/// <summary>
/// sunTransform 에서 퍼지는 빛줄기
/// </summary>
public sealed class PostEffect_SunShafts : MonoBehaviour
{
	/// <summary>
	/// Unity saves enum fields as their integer value, so reordering these members changes what
	/// already saved components select.
	/// </summary>
	public enum SunShaftsResolution
	{
		Low,
		Normal,
		High,
	}

	public enum ShaftsScreenBlendMode
	{
		Screen,
		Add,
	}

	public Shader					sunShaftsShader;
	public Shader					simpleClearShader;
	public SunShaftsResolution		resolution			= SunShaftsResolution.Normal;
	public ShaftsScreenBlendMode	screenBlendMode		= ShaftsScreenBlendMode.Screen;
	public Transform				sunTransform;
	public Color					sunThreshold		= Color.white;
	public float					sunShaftIntensity	= 1.15f;
}
