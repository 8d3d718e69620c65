/*
 * Holds one guild-war match for log display, together with two guild records: the local player's
 * guild, filled from the account at construction, and the other guild in the match. The
 * constructor that takes match info picks the other guild by comparing serials. The constructor
 * that takes a match definition starts the other guild empty and leaves it to UpdateGuildInfo,
 * which accepts data only when its uid equals the serial of the side named by the log type.
 * GetAttackGuildInfo and GetDefenseGuildInfo resolve a side by matching its serial against these
 * two records.
 */
using System;
using ProtoDefine.GameProtocol;
using UnityEngine;

public class GWarMatchLogInfo
{
	//---------------------------
	// Local Field
	//---------------------------
	private GWarMatchInfo		_match		= null;
	private GWarGuildInfo		_myGuild	= null;
	private GWarGuildInfo		_guild		= null;
	

	//---------------------------
	// Local Method
	//---------------------------
	public GWarMatchLogInfo (DefGWarMatch _def_match)
	{
		_match = new GWarMatchInfo(_def_match);
		_myGuild = new GWarGuildInfo();
		_guild = new GWarGuildInfo();
		_myGuild.UpdateMyGuildInfo();
	}

	public GWarMatchLogInfo (GWarMatchInfo _match_info)
	{
		_match = _match_info;
		_myGuild = new GWarGuildInfo();
		_myGuild.UpdateMyGuildInfo();

		// If my guild is not the attacker, the attacker becomes the other guild; otherwise the
		// defender does. Example: my serial 5, attack 5, defense 9, so the first test fails and
		// the second picks guild 9.
		if(_myGuild.guildSerial != _match_info.attackGuildSerial)
		{
			_guild = _match_info.attackGuildInfo;
		}
		else if(_myGuild.guildSerial != _match_info.defenseGuildSerial)
		{
			_guild = _match_info.defenseGuildInfo;
		}
	}

	public GWarMatchInfo match
	{
		get { return _match; }
	}

	public GWarGuildInfo myGuild
	{
		get { return _myGuild; }
	}

	public GWarGuildInfo guild
	{
		get { return _guild; }
	}

	public GWarGuildInfo GetAttackGuildInfo ()
	{
		return GetGuildInfo(_match.attackGuildSerial);
	}

	public GWarGuildInfo GetDefenseGuildInfo ()
	{
		return GetGuildInfo(_match.defenseGuildSerial);
	}

	private GWarGuildInfo GetGuildInfo (UInt64 _guild_serial)
	{
		// My guild is tested first, so when both records hold the requested serial, my own guild
		// is returned; a serial matching neither record gives null.
		if(_myGuild.guildSerial == _guild_serial)
		{
			return _myGuild;
		}
		else if(_guild.guildSerial == _guild_serial)
		{
			return _guild;
		}

		return null;
	}
	
	public Boolean IsValidEnemyGuildSerial (GWarLogType _log_type, UInt64 _guild_serial)
	{
		// Only DEFENSE and ATTACK can succeed; every other log type returns false.
		if(_log_type == GWarLogType.DEFENSE)
		{
			if(_match.defenseGuildSerial == _guild_serial) { return true; }
		}
		else if(_log_type == GWarLogType.ATTACK)
		{
			if(_match.attackGuildSerial == _guild_serial) { return true; }
		}
		return false;
	}

	public void UpdateGuildInfo (GWarLogType _log_type, DefGWarGuild _def_guild)
	{
		if(_def_guild == null)
		{
			Debug.LogError("GWarMatchLogInfo::UpdateGuildInfo() DefGWarGuild is null");
			return;
		}

		// Every log type other than DEFENSE takes the attack path.
		if(_log_type == GWarLogType.DEFENSE)
		{
			UpdateDefenseGuildInfo(_def_guild);
		}
		else
		{
			UpdateAttackGuildInfo(_def_guild);
		}
	}

	private void UpdateAttackGuildInfo (DefGWarGuild _def_guild)
	{
		if(_match.attackGuildSerial == _def_guild.guildUid)
		{
			// The data always goes into the other-guild record, never into my guild.
			_guild.UpdateGuildInfo(_def_guild);
		}
		else
		{
			Debug.LogError("GWarMatchLogInfo::UpdateAttackGuildInfo() invalid guild info");
		}
	}

	private void UpdateDefenseGuildInfo (DefGWarGuild _def_guild)
	{
		if(_match.defenseGuildSerial == _def_guild.guildUid)
		{	
			_guild.UpdateGuildInfo(_def_guild);
		}
		else
		{
			Debug.LogError("GWarMatchLogInfo::UpdateAttackGuildInfo() invalid guild info");
		}
	}

}
