using System.Collections.Generic;
using ProtoBuf;

// Hero lock and sale (ActorDataMgr).
namespace ProtoDefine.GameProtocol
{
	/// <summary>
	/// The reply echoes heroUid and isLock, so the receiver can apply the state without keeping the
	/// request.
	/// </summary>
	[ProtoContract]
	public class C2S_HeroLock : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
		[ProtoMember(2)] public bool isLock;
	}

	[ProtoContract]
	public class S2C_HeroLock : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
		[ProtoMember(2)] public bool isLock;
	}

	[ProtoContract]
	public class C2S_SellHero : Extensible
	{
		/// <summary>
		/// Starts empty; an empty list is a valid request and is sent with no entries.
		/// </summary>
		[ProtoMember(1)] public List<ulong> heroUids = new List<ulong>();
	}

	[ProtoContract]
	public class S2C_SellHero : Extensible
	{
		[ProtoMember(1)] public List<ulong> heroUids = new List<ulong>();
		/// <summary>
		/// Starts empty, so a reply without currencies gives an empty list rather than null.
		/// </summary>
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
