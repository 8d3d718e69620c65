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
		while (GameInfo.instance.user_info == null) yield return null;
		while (null == GameInfo.instance.GameServerConfig) yield return null;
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
		while (GameInfo.instance.GameServerConfig == null) yield return null;
		while (GameInfo.instance.user_info == null) yield return null;
	}
}
