using System.Collections.Generic;
using ProtoBuf;

// Guild raid rankings (GuildRaidMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class DefGRaidGuildRankInfo : Extensible
	{
		[ProtoMember(1)] public string guildName;
		[ProtoMember(2)] public int markType;
		[ProtoMember(3)] public int markColor;
		[ProtoMember(4)] public int markbType;
		[ProtoMember(5)] public long totalDamange;
		[ProtoMember(6)] public int bossStage;
	}

	[ProtoContract]
	public class DefGRaidMemberRankInfo : Extensible
	{
	}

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
