using System.Collections.Generic;
using ProtoBuf;

// Success rate rankings (SuccessRankMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_SuccessRank : Extensible
	{
		[ProtoMember(1)] public int scriptId;
		[ProtoMember(2)] public int mapType;
		[ProtoMember(3)] public int diff;
	}

	[ProtoContract]
	public class S2C_SuccessRank : Extensible
	{
		/// <summary>
		/// Echoed request keys. SuccessRankMgr stores both lists under these, casting mapType back
		/// to GDE_MapType.
		/// </summary>
		[ProtoMember(1)] public int scriptId;
		[ProtoMember(2)] public int mapType;
		[ProtoMember(3)] public int diff;
		[ProtoMember(4)] public List<DefBattleStatHeroRank> heroRanks = new List<DefBattleStatHeroRank>();
		[ProtoMember(5)] public List<DefBattleStatFormation> formations = new List<DefBattleStatFormation>();
	}
}
