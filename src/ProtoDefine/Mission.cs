using System.Collections.Generic;
using ProtoBuf;

// Mission rewards (MissionMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_MissionReward : Extensible
	{
		[ProtoMember(1)] public int dayType;
		[ProtoMember(2)] public int missionType;
	}

	[ProtoContract]
	public class S2C_MissionReward : Extensible
	{
		[ProtoMember(1)] public int missionType;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
