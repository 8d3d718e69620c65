using System.Collections.Generic;
using ProtoBuf;

// Guild war registration, season, ranking and logs, entries, matching, battle info and tower logs (GuildWarMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_GWarRegister : Extensible
	{
		[ProtoMember(1)] public bool isRegister;
	}

	[ProtoContract]
	public class S2C_GWarRegister : Extensible
	{
		[ProtoMember(1)] public bool isRegister;
	}

	[ProtoContract]
	public class C2S_GWarInfo : Extensible
	{
	}

	/// <summary>
	/// My guild's season, the match it attacks in (none when not attacking), the matches it defends
	/// in, and the guilds of those matches.
	/// </summary>
	[ProtoContract]
	public class S2C_GWarInfo : Extensible
	{
		[ProtoMember(1)] public DefGWarSeason season;
		[ProtoMember(2)] public DefGWarMatch attack;
		[ProtoMember(3)] public List<DefGWarMatch> defenses = new List<DefGWarMatch>();
		[ProtoMember(4)] public List<DefGWarGuild> guilds = new List<DefGWarGuild>();
	}

	[ProtoContract]
	public class C2S_GWarRankList : Extensible
	{
		[ProtoMember(1)] public bool isLast;
	}

	/// <summary>
	/// The season's guild ranking (this season's or the last one's), best first.
	/// </summary>
	[ProtoContract]
	public class S2C_GWarRankList : Extensible
	{
		[ProtoMember(1)] public bool isLast;
		[ProtoMember(2)] public List<DefGWarGuild> guilds = new List<DefGWarGuild>();
	}

	[ProtoContract]
	public class C2S_GWarMatchLogList : Extensible
	{
		[ProtoMember(1)] public int logType;
	}

	/// <summary>
	/// The season's matches of my guild in which the other guild stands on the side logType names
	/// (a GWarLogType), and those other guilds.
	/// </summary>
	[ProtoContract]
	public class S2C_GWarMatchLogList : Extensible
	{
		[ProtoMember(1)] public int logType;
		[ProtoMember(2)] public List<DefGWarMatch> matches = new List<DefGWarMatch>();
		[ProtoMember(3)] public List<DefGWarGuild> guilds = new List<DefGWarGuild>();
	}

	[ProtoContract]
	public class C2S_GWarPlayLogList : Extensible
	{
		[ProtoMember(1)] public ulong matchUid;
	}

	/// <summary>
	/// The plays fought in one match, and the players of both sides in them.
	/// </summary>
	[ProtoContract]
	public class S2C_GWarPlayLogList : Extensible
	{
		[ProtoMember(1)] public ulong matchUid;
		[ProtoMember(2)] public List<DefGWarPlay> plays = new List<DefGWarPlay>();
		[ProtoMember(3)] public List<DefGWarPlayer> players = new List<DefGWarPlayer>();
	}

	[ProtoContract]
	public class C2S_GWarMatchingList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GWarMatchingList : Extensible
	{
		[ProtoMember(1)] public List<DefGWarGuild> guilds = new List<DefGWarGuild>();
	}

	[ProtoContract]
	public class C2S_GWarBeforeMatchTowerLog : Extensible
	{
		[ProtoMember(1)] public ulong guildUid;
	}

	/// <summary>
	/// A guild that may be attacked and its defenders in their towers (slot from 1).
	/// </summary>
	[ProtoContract]
	public class S2C_GWarBeforeMatchTowerLog : Extensible
	{
		[ProtoMember(1)] public DefGWarGuild guild;
		[ProtoMember(2)] public List<DefGWarPlayer> players = new List<DefGWarPlayer>();
	}

	[ProtoContract]
	public class C2S_GWarBeforeMatchPlayerList : Extensible
	{
		[ProtoMember(1)] public ulong guildUid;
	}

	/// <summary>
	/// My guild's members, who may be sent to attack the guild.
	/// </summary>
	[ProtoContract]
	public class S2C_GWarBeforeMatchPlayerList : Extensible
	{
		[ProtoMember(1)] public ulong guildUid;
		[ProtoMember(2)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}

	[ProtoContract]
	public class C2S_GWarEntryAttack : Extensible
	{
		[ProtoMember(1)] public ulong guildUid;
		[ProtoMember(2)] public List<ulong> accountUids = new List<ulong>();
	}

	/// <summary>
	/// The season with the match my guild now attacks in, and the guilds of that match.
	/// </summary>
	[ProtoContract]
	public class S2C_GWarEntryAttack : Extensible
	{
		[ProtoMember(1)] public DefGWarSeason season;
		[ProtoMember(2)] public DefGWarMatch attack;
		[ProtoMember(3)] public List<DefGWarGuild> guilds = new List<DefGWarGuild>();
	}

	[ProtoContract]
	public class C2S_GWarHasDefenseTeamMemberList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GWarHasDefenseTeamMemberList : Extensible
	{
		[ProtoMember(1)] public List<ulong> accountUids = new List<ulong>();
	}

	[ProtoContract]
	public class C2S_GWarEntryDefense : Extensible
	{
		[ProtoMember(1)] public List<ulong> accountUids = new List<ulong>();
	}

	/// <summary>
	/// The defenders entered and their count.
	/// </summary>
	[ProtoContract]
	public class S2C_GWarEntryDefense : Extensible
	{
		[ProtoMember(1)] public int entry;
		[ProtoMember(2)] public List<ulong> accountUids = new List<ulong>();
	}

	[ProtoContract]
	public class C2S_GWarBattleInfo : Extensible
	{
		[ProtoMember(1)] public ulong matchUid;
	}

	/// <summary>
	/// One match with its attackers and defenders, each as a player and as its play in the match.
	/// </summary>
	[ProtoContract]
	public class S2C_GWarBattleInfo : Extensible
	{
		[ProtoMember(1)] public ulong matchUid;
		[ProtoMember(2)] public DefGWarMatch match;
		[ProtoMember(3)] public List<DefGWarAttack> attacks = new List<DefGWarAttack>();
		[ProtoMember(4)] public List<DefGWarPlayer> attackPlayers = new List<DefGWarPlayer>();
		[ProtoMember(5)] public List<DefGWarDefense> defenses = new List<DefGWarDefense>();
		[ProtoMember(6)] public List<DefGWarPlayer> defensePlayers = new List<DefGWarPlayer>();
	}

	[ProtoContract]
	public class C2S_GWarTowerLog : Extensible
	{
		[ProtoMember(1)] public ulong matchUid;
		[ProtoMember(2)] public ulong accountUid;
	}

	/// <summary>
	/// One tower: its defender, the defender's team, the plays against it and their attackers.
	/// </summary>
	[ProtoContract]
	public class S2C_GWarTowerLog : Extensible
	{
		[ProtoMember(1)] public ulong matchUid;
		[ProtoMember(2)] public DefGWarPlayer player;
		[ProtoMember(3)] public DefPVPPlayer defense;
		[ProtoMember(4)] public List<DefGWarPlay> plays = new List<DefGWarPlay>();
		[ProtoMember(5)] public List<DefGWarPlayer> players = new List<DefGWarPlayer>();
	}
}
