using System.Collections.Generic;
using ProtoBuf;

// Nickname check and change (AccountMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_CheckNickName : Extensible
	{
		[ProtoMember(1)] public string nickname;
	}

	[ProtoContract]
	public class S2C_CheckNickName : Extensible
	{
		/// <summary>
		/// The nickname is echoed so the answer can be matched to the name that was checked.
		/// </summary>
		[ProtoMember(1)] public string nickname;
		[ProtoMember(2)] public bool isUsable;
	}

	[ProtoContract]
	public class C2S_ChangeNickName : Extensible
	{
		[ProtoMember(1)] public string nickname;
		[ProtoMember(2)] public int changeType;
		[ProtoMember(3)] public ulong mailUid;
	}

	[ProtoContract]
	public class S2C_ChangeNickName : Extensible
	{
		[ProtoMember(1)] public string nickname;
	}
}
