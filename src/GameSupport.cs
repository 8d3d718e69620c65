using UnityEngine;

/// <summary>
/// 게임 종료 처리.
/// </summary>
public static class GameSupport
{
	public static void GameQuit()
	{
		Debug.Log("GameQuit");
		Application.Quit();
	}
}
