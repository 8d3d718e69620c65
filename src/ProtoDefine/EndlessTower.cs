using System.Collections.Generic;
using ProtoBuf;

// Endless tower ranking (EndlessTowerDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class DefEndlessTowerRankInfo : Extensible
	{
		[ProtoMember(1)] public int rank;
		[ProtoMember(2)] public ulong accountUid;
		[ProtoMember(3)] public string nickname;
		[ProtoMember(4)] public int heroId;
		[ProtoMember(5)] public int heroLevel;
		[ProtoMember(6)] public int endlessTowerId;
		[ProtoMember(7)] public long clearDate;
	}

	[ProtoContract]
	public class C2S_EndlessTowerRankList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_EndlessTowerRankList : Extensible
	{
		[ProtoMember(1)] public List<DefEndlessTowerRankInfo> ranks = new List<DefEndlessTowerRankInfo>();
	}
}
