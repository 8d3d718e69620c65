using System.Collections.Generic;
using ProtoBuf;

// Endless tower ranking (EndlessTowerDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_EndlessTowerRankList : Extensible
	{
		[ProtoMember(1)] public int difficulty;
	}

	[ProtoContract]
	public class S2C_EndlessTowerRankList : Extensible
	{
		[ProtoMember(1)] public List<DefEndlessTowerRankInfo> ranks = new List<DefEndlessTowerRankInfo>();
		/// <summary>
		/// difficulty is tag 2 here but tag 1 in the request.
		/// </summary>
		[ProtoMember(2)] public int difficulty;
	}
}
