using System.Collections.Generic;
using ProtoBuf;

// Contents switched off by the server (ContentsUnlockChecker).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_ContentsOnOff : Extensible
	{
	}

	[ProtoContract]
	public class S2C_ContentsOnOff : Extensible
	{
		[ProtoMember(1)] public List<int> lockMapTypes = new List<int>();
	}
}
