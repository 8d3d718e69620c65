using UnityEngine;

/// <summary>
/// 게임 화면 설정.
/// </summary>
public static class GameSetting
{
	// 게임은 가로 화면
	public static void ScreenOrientationGameSet()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
}
