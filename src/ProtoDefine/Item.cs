using System.Collections.Generic;
using ProtoBuf;

// Item counts (ItemInfoMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_ItemList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_ItemList : Extensible
	{
		[ProtoMember(1)] public List<DefItem> items = new List<DefItem>();
	}
}
