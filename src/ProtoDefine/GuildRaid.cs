using System.Collections.Generic;
using ProtoBuf;

// Guild raid rankings (GuildRaidMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_GuildRaidRankList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GuildRaidRankList : Extensible
	{
		[ProtoMember(1)] public List<DefGRaidGuildRankInfo> guildRanks = new List<DefGRaidGuildRankInfo>();
	}
}
