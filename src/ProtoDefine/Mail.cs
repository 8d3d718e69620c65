using System.Collections.Generic;
using ProtoBuf;

// Mail box (MailDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class DefMail : Extensible
	{
		[ProtoMember(1)] public ulong mailUid;
		[ProtoMember(2)] public int mailType;
		[ProtoMember(3)] public long expireDate;
		[ProtoMember(4)] public int rewardType;
		[ProtoMember(5)] public int rewardValue;
		[ProtoMember(6)] public int rewardCount;
		[ProtoMember(7)] public int param;
		[ProtoMember(8)] public string contents;
	}

	[ProtoContract]
	public class C2S_MailList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_MailList : Extensible
	{
		[ProtoMember(1)] public List<DefMail> mails = new List<DefMail>();
	}
}
