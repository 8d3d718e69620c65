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

	[ProtoContract]
	public class C2S_GuildRaidMemberRankList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GuildRaidMemberRankList : Extensible
	{
		[ProtoMember(1)] public List<DefGRaidMemberRankInfo> memberRanks = new List<DefGRaidMemberRankInfo>();
	}

	[ProtoContract]
	public class C2S_GuildRaidInfo : Extensible
	{
	}

	/// <summary>
	/// The season's raid: the boss fought now (bossId 0 between seasons) and at which of its steps,
	/// the boss beaten before it, the tickets and reward boxes left. Times are unix seconds.
	/// </summary>
	[ProtoContract]
	public class S2C_GuildRaidInfo : Extensible
	{
		[ProtoMember(1)] public int bossId;
		[ProtoMember(2)] public int step;
		[ProtoMember(3)] public int bossLevel;
		[ProtoMember(4)] public long bossHP;
		[ProtoMember(5)] public long bossMaxHP;
		[ProtoMember(6)] public long seasonStart;
		[ProtoMember(7)] public long seasonEnd;
		[ProtoMember(8)] public int remainCount;
		[ProtoMember(9)] public int rewardBoxCount;
		[ProtoMember(10)] public int beforeBossId;
		[ProtoMember(11)] public int beforeStep;
		[ProtoMember(12)] public long beforeDamage;
		[ProtoMember(13)] public int beforePlaySeconds;
	}
}
