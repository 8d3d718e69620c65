using System.Collections.Generic;
using ProtoBuf;

// Currency balances (CurrencyMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_CurrencyList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_CurrencyList : Extensible
	{
		[ProtoMember(1)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
