/*
 * Shows a tower log just before battle, in one of two layouts. The opener fills the static data
 * first. Opening hides both layouts, then shows and initializes the one picked by isMyAttack, and
 * closing clears the tower log.
 */
using System.Collections;
using System.Collections.Generic;
using G = ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeSub_BattleStart : SubWindow 
{
	public static BattleStartInfo	data;

	public GuildSiegeBattleStartInfo battleInfo;
	public GuildSiegeBattleStartInfo myBattleInfo;

	public struct	BattleStartInfo
	{
		public GWarTowerLog	towerLog;
		public bool				isMyAttack;

		/// <summary>
		/// _is_my defaults to true, so callers that omit it get the own-attack layout.
		/// </summary>
		public void SetData(GWarTowerLog _log, bool _is_my = true)
		{
			isMyAttack = _is_my;
			towerLog = _log;
		}
	}

	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeBattleStart; }
	protected override void InitWindow()
	{ 
	}

	/// <summary>
	/// Shows the tower about to be attacked in my own or in the other layout.
	/// </summary>
	protected override IEnumerator OnProcess_Open ()
	{
		CloseBattleInfo ();

		GuildSiegeBattleStartInfo info = data.isMyAttack ? myBattleInfo : battleInfo;
		if (null != info)
		{
			UIMgr.SetActive (info.gameObject, true);
			info.Init (data.towerLog);
		}
		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		data.towerLog.Clear();
		yield return null;
	}


	void CloseBattleInfo()
	{
		if (null != myBattleInfo)
		{
			UIMgr.SetActive (myBattleInfo.gameObject, false);
		}

		if (null != battleInfo)
		{
			UIMgr.SetActive (battleInfo.gameObject, false);
		}
	}

}
