using System.Collections.Generic;
using ProtoBuf;

// Explorations (ExploreMissionMgr, ExploreTeamDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_StartExploreMission : Extensible
	{
		[ProtoMember(1)] public int exploreId;
		/// <summary>
		/// Hero uids as ulong; an empty list is not written at all.
		/// </summary>
		[ProtoMember(2)] public List<ulong> actor_list = new List<ulong>();
	}

	[ProtoContract]
	public class S2C_StartExploreMission : Extensible
	{
		[ProtoMember(1)] public DefExplore explore;
	}

	[ProtoContract]
	public class C2S_ExploreFinish : Extensible
	{
		[ProtoMember(1)] public int exploreId;
	}

	[ProtoContract]
	public class S2C_ExploreFinish : Extensible
	{
		[ProtoMember(1)] public int exploreId;
		/// <summary>
		/// Neither flag is written when false, so a reply without them reads as unfinished and
		/// unsuccessful.
		/// </summary>
		[ProtoMember(2)] public bool isFinish;
		[ProtoMember(3)] public bool isSuccess;
		[ProtoMember(4)] public List<DefReward> rewards = new List<DefReward>();
		[ProtoMember(5)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
