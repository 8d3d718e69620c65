/*
 * Sub-window that, on each open, has its attack member panel reload from the current guild war
 * data.
 */
using UnityEngine;
using System.Collections;

public class GuildSiegeSub_AttackMember : SubWindow 
{
	public GuildSiegeAttackMember attackMember;

	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeAttackMember; }
	protected override void InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open ()
	{
		if (null != attackMember)
		{
			attackMember.Init ();
		}
		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		yield return null;
	}
}
