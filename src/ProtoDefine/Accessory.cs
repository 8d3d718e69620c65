using System.Collections.Generic;
using ProtoBuf;

// Owned accessories (AccessoryDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class DefAccessory : Extensible
	{
		[ProtoMember(1)] public ulong accessoryUid;
		[ProtoMember(2)] public int accessoryId;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public ulong heroUid;
		[ProtoMember(5)] public List<DefAbility> abilitys = new List<DefAbility>();
	}

	[ProtoContract]
	public class C2S_AccessoryList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_AccessoryList : Extensible
	{
		[ProtoMember(1)] public List<DefAccessory> accessories = new List<DefAccessory>();
	}
}
