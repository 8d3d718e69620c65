using System.Collections.Generic;
using ProtoBuf;

// Another player's team (LobbyMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_OtherPlayerTeam : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
	}

	[ProtoContract]
	public class S2C_OtherPlayerTeam : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
		[ProtoMember(2)] public int level;
		[ProtoMember(3)] public string nickname;
		[ProtoMember(4)] public int profileHeroId;
		[ProtoMember(5)] public int serverIdx;
		[ProtoMember(6)] public List<DefHeroDetail> heros = new List<DefHeroDetail>();
	}
}
