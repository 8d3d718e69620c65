using System.Collections.Generic;
using ProtoBuf;

// Hero community comments besides the list (AssessmentMgr).
namespace ProtoDefine.GameProtocol
{
	/// <summary>
	/// Asks for one hero by the owning account's uid and the hero id; the reply carries a single
	/// DefHeroDetail.
	/// </summary>
	[ProtoContract]
	public class C2S_HeroCommunity_HeroInfo : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
		[ProtoMember(2)] public int heroId;
	}

	[ProtoContract]
	public class S2C_HeroCommunity_HeroInfo : Extensible
	{
		[ProtoMember(1)] public DefHeroDetail hero;
	}

	[ProtoContract]
	public class C2S_HeroCommunity_WriteComment : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
		[ProtoMember(2)] public int heroId;
		[ProtoMember(3)] public bool visibility;
		[ProtoMember(4)] public string comments;
		/// <summary>
		/// Starts empty, so a request that names no community entries still sends a usable empty
		/// list.
		/// </summary>
		[ProtoMember(5)] public List<ulong> communityUids = new List<ulong>();
	}

	[ProtoContract]
	public class S2C_HeroCommunity_WriteComment : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
		[ProtoMember(2)] public bool visibility;
		[ProtoMember(3)] public string comments;
		/// <summary>
		/// Starts empty, so a reply with no comments yields an empty list rather than null.
		/// </summary>
		[ProtoMember(4)] public List<DefHeroCommunityComment> communityComments = new List<DefHeroCommunityComment>();
	}

	[ProtoContract]
	public class C2S_HeroCommunity_RemoveComment : Extensible
	{
		[ProtoMember(1)] public ulong communityUid;
	}

	[ProtoContract]
	public class S2C_HeroCommunity_RemoveComment : Extensible
	{
		[ProtoMember(1)] public ulong communityUid;
	}

	[ProtoContract]
	public class C2S_HeroCommunity_CrimeReport : Extensible
	{
		[ProtoMember(1)] public ulong communityUid;
	}

	[ProtoContract]
	public class S2C_HeroCommunity_CrimeReport : Extensible
	{
		[ProtoMember(1)] public ulong communityUid;
	}
}
