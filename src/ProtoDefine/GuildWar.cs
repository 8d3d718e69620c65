using System.Collections.Generic;
using ProtoBuf;

// Guild war registration, season, ranking and logs (GuildWarMgr).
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
}
