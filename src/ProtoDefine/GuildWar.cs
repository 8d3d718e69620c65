using System.Collections.Generic;
using ProtoBuf;

// Guild war registration (GuildWarMgr).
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
}
