using System;

/// <summary>
/// 게임 시간 : 서버가 보내는 시각(유닉스 초)과 같은 단위의 현재 시각
/// </summary>
public static class GameTime
{
	public static long Time
	{
		get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}
}
