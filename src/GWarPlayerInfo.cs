/*
 * Player details for one side of a guild-war play. UpdatePlayer copies them from a player
 * definition and also flags whether the player is the logged-in account, by comparing with
 * AccountMgr's account uid. GWarPlayInfo owns one instance for each side.
 */
using ProtoDefine.GameProtocol;
using System;
using UnityEngine;

public class GWarPlayerInfo
{
	//---------------------------
	// Local Field
	//---------------------------
	private Boolean		_isMyInfo	= false;


	//---------------------------
	// Local Property
	//---------------------------
	public UInt64 accountSerial { get; private set; }
	public int heroID { get; private set; }
	public int accountLevel { get; private set; }
	public string nickName { get; private set; }
	public int arenaGrade { get; private set; }
	public int arenaScore { get; private set; }
	public int slot { get; private set; }

	public Boolean isMyInfo
	{
		get { return _isMyInfo; }
	}
	

	//---------------------------
	// Local Method
	//---------------------------
	/// <summary>
	/// The player is my info when it is the logged-in account.
	/// </summary>
	public void UpdatePlayer (DefGWarPlayer _player)
	{
		accountSerial = _player.accountUid;
		heroID = _player.heroId;
		accountLevel = _player.level;
		nickName = _player.nickname;
		arenaGrade = _player.arenaGrade;
		arenaScore = _player.arenaScore;
		slot = _player.slot;

		// The flag is recomputed on every update, so it follows the latest data and the current
		// login.
		_isMyInfo = (accountSerial == AccountMgr.Instance.accountUid);
	}

	/// <summary>
	/// Resets the displayed fields to zero and the nickname to empty; the isMyInfo flag is left as
	/// it is.
	/// </summary>
	protected virtual void Clear ()
	{
		accountSerial = 0;
		heroID = 0;
		accountLevel = 0;
		nickName = String.Empty;
		arenaGrade = 0;
		arenaScore = 0;
		slot = 0;
	}
}
