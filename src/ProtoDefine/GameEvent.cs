using System.Collections.Generic;
using ProtoBuf;

// Level-up package rewards (GameEventMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_LevelupPackageReward : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public int level;
	}

	[ProtoContract]
	public class S2C_LevelupPackageReward : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public int level;
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
