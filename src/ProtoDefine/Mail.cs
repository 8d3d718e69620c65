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

	[ProtoContract]
	public class C2S_MailReceive : Extensible
	{
		[ProtoMember(1)] public List<ulong> mailUids = new List<ulong>();
	}

	/// <summary>
	/// The mails whose rewards were given, with the account's balances, items and heroes after them.
	/// </summary>
	[ProtoContract]
	public class S2C_MailReceive : Extensible
	{
		[ProtoMember(1)] public List<ulong> mailUids = new List<ulong>();
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public List<DefItem> items = new List<DefItem>();
		[ProtoMember(4)] public List<DefHero> heroes = new List<DefHero>();
	}
}
