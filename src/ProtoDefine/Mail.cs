using System.Collections.Generic;
using ProtoBuf;

// Mail box (MailDataMgr).
namespace ProtoDefine.GameProtocol
{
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
