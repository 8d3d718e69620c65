/*
 * Snapshot of one guild-war play between an attacker and a defender: the plain properties describe
 * the attacker and their d-prefixed twins describe the defender. The constructor copies the play
 * definition. UpdatePlayerInfo then attaches player details to whichever side's account matches.
 * Until it has been called for a side's account, that side's player object keeps its default
 * values.
 */
using System;
using ProtoDefine.GameProtocol;
using UnityEngine;

public class GWarPlayInfo
{
	//---------------------------
	// Local Field
	//---------------------------
	private GWarPlayerInfo 		_attackPlayer		= new GWarPlayerInfo();
	private GWarPlayerInfo		_defensePlayer		= new GWarPlayerInfo();


	//---------------------------
	// Property Field
	//---------------------------
	public UInt64 accountSerial { get; private set; }
	public UInt64 dAccountSerial  { get; private set; }

	public int damage { get; private set; }
	public int dDamage { get; private set; }

	public int heroCount { get; private set; }
	public int dHeroCount { get; private set; }

	public int kill { get; private set; }
	public int dKill { get; private set; }

	public int score { get; private set; }
	public int dScore { get; private set; }

	public int playResult { get; private set; }
	public long logDate { get; private set; }
	

	//---------------------------
	// Property Method
	//---------------------------		
	public GWarPlayerInfo attackPlayer
	{
		get { return _attackPlayer; }
	}

	public GWarPlayerInfo defensePlayer
	{
		get { return _defensePlayer; }
	}


	//---------------------------
	// Local Method
	//---------------------------
	public GWarPlayInfo (DefGWarPlay _play)
	{
		Clear();
		Update(_play);
	}

	private void Clear ()
	{
		accountSerial = 0;
		dAccountSerial = 0;
		damage = 0;
		dDamage = 0;
		heroCount = 0;
		dHeroCount = 0;
		kill = 0;
		dKill = 0;
		score = 0;
		dScore = 0;
		playResult = 0;
		logDate = 0;
	}

	private void Update (DefGWarPlay _play)
	{
		accountSerial = (ulong)_play.accountUid;
		dAccountSerial = (ulong)_play.dAccountUid;

		damage = _play.damage;
		dDamage = _play.dDamage;
		heroCount = _play.heroCount;
		dHeroCount = _play.dHeroCount;
		kill = _play.kill;
		dKill = _play.dKill;
		score = _play.score;
		dScore = _play.dScore;
		playResult = _play.playResult;
		logDate = _play.logDate;
	}

	public void UpdatePlayerInfo (DefGWarPlayer _def_player)
	{
		if(_def_player == null)
		{
			Debug.LogError("GWarPlayInfo::UpdatePlayerInfo() DefGWarPlayer is null");
			return;
		}
		// The attacker is tested first, so if both serials are equal, only the attacker side
		// receives the data. A player matching neither account is dropped without a log.
		if(_def_player.accountUid == accountSerial)
		{
			_attackPlayer.UpdatePlayer(_def_player);
		}
		else if(_def_player.accountUid == dAccountSerial)
		{
			_defensePlayer.UpdatePlayer(_def_player);
		}
	}
}
