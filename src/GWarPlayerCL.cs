/*
 * A flat record of one guild-war player: account, arena grade and score, hero, level, nickname and
 * slot. The constructor zeroes it with an empty nickname, and Update overwrites every field from a
 * player definition.
 */
using ProtoDefine.GameProtocol;
using System;
using UnityEngine;

public class GWarPlayerCL
{
	public GWarPlayerCL ()
	{
		Clear();
	}

	public UInt64 accountSerial { get; private set; }
	public int arenaGrade { get; private set; }
	public int arenaScore { get; private set; }
	public int heroID { get; private set; }
	public int level { get; private set; }
	public string nickName { get; private set; }
	public int slot { get; private set; }

	private void Clear ()
	{
		accountSerial = 0;
		arenaGrade = 0;
		arenaScore = 0;
		heroID = 0;
		level = 0;
		nickName = String.Empty;
		slot = 0;
	}

	/// <summary>
	/// This method has no null check of its own; GWarDefenseLog.UpdatePlayerInfo returns before
	/// calling it when the definition is null.
	/// </summary>
	public void Update (DefGWarPlayer _def_gwar_player)
	{
		accountSerial = (ulong)_def_gwar_player.accountUid;
		arenaGrade = _def_gwar_player.arenaGrade;
		arenaScore = _def_gwar_player.arenaScore;
		heroID = _def_gwar_player.heroId;
		level = _def_gwar_player.level;
		nickName = _def_gwar_player.nickname;
		slot = (int)_def_gwar_player.slot;
	}
}
