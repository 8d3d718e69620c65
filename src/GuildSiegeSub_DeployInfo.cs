using System.Collections;
using System.Collections.Generic;
using G = ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeSub_DeployInfo : SubWindow 
{
	/// <summary>
	/// Static input read in InitWindow and on every open, so it must be set before the window is opened.
	/// </summary>
	public static GWarTowerLog	towerLog;

	public GuildMemberUI	attackMemberUI;
	public ActorDeploymentGroupUI deplymentGroupUI;
	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeDeplyInfo; }
	protected override void InitWindow()
	{
		InitDeplyment ();
	}
		
	protected override IEnumerator OnProcess_Open ()
	{
		InitDeplyment ();
		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		yield return null;
	}

	void InitDeplyment()
	{
		if (null != attackMemberUI)
		{
			// The 0 is passed in a slot that no value of the tower log supplies.
			attackMemberUI.Init (towerLog.accountSerial, towerLog.profileHeroID, towerLog.level, towerLog.ninkName, 0, towerLog.grade, towerLog.score, false);
		}

		if (null != deplymentGroupUI)
		{
			deplymentGroupUI.Init (towerLog.heros);
		}
	}
}
