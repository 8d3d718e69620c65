using System.Collections.Generic;
using ProtoBuf;

// Web mission rewards (WebMissionDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_WebMissionReward : Extensible
	{
		[ProtoMember(1)] public int webMissionId;
	}

	[ProtoContract]
	public class S2C_WebMissionReward : Extensible
	{
		[ProtoMember(1)] public int webMissionId;
		/// <summary>
		/// A false flag decodes the same whether it was sent or omitted.
		/// </summary>
		[ProtoMember(2)] public bool isCompleteCount;
		[ProtoMember(3)] public bool isReward;
	}
}
