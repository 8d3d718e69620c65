using System.Collections.Generic;
using ProtoBuf;

// Guild war registration (GuildWarMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_GWarRegister : Extensible
	{
		[ProtoMember(1)] public bool isRegister;
	}

	[ProtoContract]
	public class S2C_GWarRegister : Extensible
	{
		[ProtoMember(1)] public bool isRegister;
	}
}
