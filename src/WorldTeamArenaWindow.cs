using System.Collections;
using UnityEngine;

public class WorldTeamArenaWindow : MainWindow
{
	private int _mapID = 1202;
	//----------------------------------------------------
	// virtual function.
	//----------------------------------------------------
	protected override WindowType GetWindowType()	{ return WindowType.worldteamArena; }

	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Opening waits until both user info and the server config exist, because the season data
	/// depends on them.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		// 선행 조건.
		while (0 == AccountMgr.Instance.accountUid) yield return null;
		while (0 == GetHandle().seasonFinish) yield return null;
		// The season reset runs again through its own wait, so it also works when started outside
		// the open sequence.
		yield return StartCoroutine(OnProcess_ResetSeason());

		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}

	/// <summary>
	/// 시즌 갱신.
	/// </summary>
	/// <returns></returns>
	private IEnumerator OnProcess_ResetSeason()
	{
		// 조건 대기.
		while (0 == GetHandle().seasonFinish) yield return null;
		while (0 == AccountMgr.Instance.accountUid) yield return null;
	}

	/// <summary>
	/// 월드 팀 대전의 handle (로그인 뒤 모드 상태를 받으면 시즌이 정해진다).
	/// </summary>
	private static BattleHandle_WorldTeamArena GetHandle()
	{
		return (BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld);
	}
}
