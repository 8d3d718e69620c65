using System.Collections.Generic;
using ProtoBuf;

// Rune option change (RuneDataMgr), guild join requests and posts (GuildMgr), guild war entries,
// matching, battle info and tower logs (GuildWarMgr).
namespace ProtoDefine.GameProtocol
{
	/// <summary>
	/// Slots count from 1 (the sub options after the main one); fixed slots keep their option.
	/// </summary>
	[ProtoContract]
	public class C2S_RuneOptionChange : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
		[ProtoMember(2)] public List<int> fixSlots = new List<int>();
	}

	[ProtoContract]
	public class S2C_RuneOptionChange : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
		[ProtoMember(2)] public int slot;
		[ProtoMember(3)] public DefAbility ability;
		[ProtoMember(4)] public int optionChangeCount;
		[ProtoMember(5)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}

	[ProtoContract]
	public class C2S_GuildJoinRequestList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GuildJoinRequestList : Extensible
	{
		[ProtoMember(1)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}

	[ProtoContract]
	public class C2S_GuildJoinAccept : Extensible
	{
		[ProtoMember(1)] public List<ulong> accountUids = new List<ulong>();
		[ProtoMember(2)] public bool isAccept;
	}

	/// <summary>
	/// The requests answered, and the members they made when accepted.
	/// </summary>
	[ProtoContract]
	public class S2C_GuildJoinAccept : Extensible
	{
		[ProtoMember(1)] public List<ulong> accountUids = new List<ulong>();
		[ProtoMember(2)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}

	/// <summary>
	/// logType is a GuildLogTypeCL; a page of the newest entries older than lastLogUid (0: the newest).
	/// </summary>
	[ProtoContract]
	public class C2S_GuildLogList : Extensible
	{
		[ProtoMember(1)] public int logType;
		[ProtoMember(2)] public ulong lastLogUid;
	}

	[ProtoContract]
	public class S2C_GuildLogList : Extensible
	{
		[ProtoMember(1)] public int logType;
		[ProtoMember(2)] public List<DefGuildLog> logs = new List<DefGuildLog>();
	}

	[ProtoContract]
	public class C2S_GuildPostWrite : Extensible
	{
		[ProtoMember(1)] public string message;
	}

	[ProtoContract]
	public class S2C_GuildPostWrite : Extensible
	{
		[ProtoMember(1)] public DefGuildLog post;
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
