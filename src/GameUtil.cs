using UnityEngine;

/// <summary>
/// 코루틴 공용 대기값
/// </summary>
public static class GameUtil
{
	// 1초마다 갱신하는 타이머의 기본 대기
	public static readonly WaitForSeconds DefalutDelay = new WaitForSeconds(1.0f);
}
