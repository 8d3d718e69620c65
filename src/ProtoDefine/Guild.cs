using System.Collections.Generic;
using ProtoBuf;

// Guild info, members and recommendations (GuildMgr).
namespace ProtoDefine.GameProtocol
{
	// The auto-accept pair (FreeJoin/OK_Auto) and the approval pair (ApplyJoin/NO) name the same values.
	public enum GuildJoinType
	{
		FreeJoin	= 0,
		OK_Auto		= 0,
		ApplyJoin	= 1,
		NO			= 1,
		OpenStart	= 2,
		None		= 3,
	}

	[ProtoContract]
	public class DefGuild : Extensible
	{
		[ProtoMember(1)] public ulong guildUid;
		[ProtoMember(2)] public string guildName;
		[ProtoMember(3)] public string intro;
		[ProtoMember(4)] public int joinType;
		[ProtoMember(5)] public int guildwarGrade;
		[ProtoMember(6)] public int guildwarScore;
		[ProtoMember(7)] public int markType;
		[ProtoMember(8)] public int markColor;
		[ProtoMember(9)] public int markbType;
		[ProtoMember(10)] public int markbColor;
		[ProtoMember(11)] public int memberCount;
		[ProtoMember(12)] public int memberLimit;
		[ProtoMember(13)] public int state;
		[ProtoMember(14)] public long updateDate;
	}

	[ProtoContract]
	public class DefGuildMember : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
		[ProtoMember(2)] public string nickname;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public int heroId;
		[ProtoMember(5)] public ulong heroUid;
		[ProtoMember(6)] public int guildGrade;
		[ProtoMember(7)] public long loginTime;
		[ProtoMember(8)] public int arenaGrade;
		[ProtoMember(9)] public int arenaScore;
		[ProtoMember(10)] public int gwarAttack;
		[ProtoMember(11)] public int gwarDefense;
		[ProtoMember(12)] public int gwarPoint;
		[ProtoMember(13)] public int gwarPointLast;
		[ProtoMember(14)] public long attendanceDate;
		[ProtoMember(15)] public long attendanceDateLast;
	}

	[ProtoContract]
	public class DefGuildRecommand : Extensible
	{
		[ProtoMember(1)] public ulong guildUid;
		[ProtoMember(2)] public string guildName;
		[ProtoMember(3)] public string intro;
		[ProtoMember(4)] public int joinType;
		[ProtoMember(5)] public ulong masterAccountUid;
		[ProtoMember(6)] public string masterNickname;
		[ProtoMember(7)] public int masterLevel;
		[ProtoMember(8)] public int markType;
		[ProtoMember(9)] public int markColor;
		[ProtoMember(10)] public int markbType;
		[ProtoMember(11)] public int markbColor;
		[ProtoMember(12)] public int memberCount;
		[ProtoMember(13)] public int memberLimit;
	}

	[ProtoContract]
	public class DefGuildLog : Extensible
	{
		[ProtoMember(1)] public ulong logUid;
	}

	[ProtoContract]
	public class C2S_GuildInfo : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GuildInfo : Extensible
	{
		[ProtoMember(1)] public DefGuild guild;
		[ProtoMember(2)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}
}
