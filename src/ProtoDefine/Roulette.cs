using System.Collections.Generic;
using ProtoBuf;

// Friendship point roulette (RouletteDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_Roulette : Extensible
	{
		[ProtoMember(1)] public bool isFree;
	}

	[ProtoContract]
	public class S2C_Roulette : Extensible
	{
		[ProtoMember(1)] public int stopIndex;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
