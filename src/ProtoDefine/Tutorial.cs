using System.Collections.Generic;
using ProtoBuf;

// A finished tutorial kept on the account (AccountMgr, Account.TUTORIAL).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_TutorialComplete : Extensible
	{
		[ProtoMember(1)] public int tutorialId;
	}

	[ProtoContract]
	public class S2C_TutorialComplete : Extensible
	{
		[ProtoMember(1)] public List<int> tutorials = new List<int>();
	}
}
