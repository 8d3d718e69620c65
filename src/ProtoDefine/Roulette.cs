using System.Collections.Generic;
using ProtoBuf;

// Friendship point roulette (RouletteDataMgr).
namespace ProtoDefine.GameProtocol
{
	/// <summary>
	/// ProtoMember numbers are the wire tags. Changing or reusing one breaks decoding between
	/// client and server builds.
	/// </summary>
	[ProtoContract]
	public class C2S_Roulette : Extensible
	{
		[ProtoMember(1)] public bool isFree;
	}

	/// <summary>
	/// nextFreeTime: unix time of the next free spin.
	/// </summary>
	[ProtoContract]
	public class S2C_Roulette : Extensible
	{
		[ProtoMember(1)] public int stopIndex;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public long nextFreeTime;
		[ProtoMember(4)] public List<DefItem> items = new List<DefItem>();
		[ProtoMember(5)] public int stamina;
	}

	[ProtoContract]
	public class C2S_RouletteInfo : Extensible
	{
	}

	[ProtoContract]
	public class S2C_RouletteInfo : Extensible
	{
		[ProtoMember(1)] public long nextFreeTime;
	}
}
