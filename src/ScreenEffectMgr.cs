/// <summary>
/// 화면 효과 설정
/// </summary>
public static class ScreenEffectMgr
{
	/// <summary>
	/// 화면 효과(스킬 연출 등)를 쓸지 여부
	/// </summary>
	public static bool useScreenEffect = true;
}
