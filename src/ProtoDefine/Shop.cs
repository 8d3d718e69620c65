using System.Collections.Generic;
using ProtoBuf;

// Shop purchases (ShopMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_ShopBuy : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public int count;
	}

	[ProtoContract]
	public class S2C_ShopBuy : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public List<DefItem> items = new List<DefItem>();
	}
}
