using System.Collections.Generic;
using ProtoBuf;

// Hero summons (TempleMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_ActorSummon : Extensible
	{
		[ProtoMember(1)] public int shopId;
	}

	[ProtoContract]
	public class S2C_ActorSummon : Extensible
	{
		[ProtoMember(1)] public List<DefHero> heroes = new List<DefHero>();
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
