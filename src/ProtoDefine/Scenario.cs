using System.Collections.Generic;
using ProtoBuf;

// Scenario progress (AdventureDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_ScenarioInfo : Extensible
	{
	}

	[ProtoContract]
	public class S2C_ScenarioInfo : Extensible
	{
		[ProtoMember(1)] public int lastMapId;
		/// <summary>
		/// An empty list sends nothing, and the initializer keeps it non-null after decoding.
		/// </summary>
		[ProtoMember(2)] public List<int> clearMapIds = new List<int>();
	}
}
