using System.Collections.Generic;
using ProtoBuf;

// Owned runes (RuneDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class DefRune : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
		[ProtoMember(2)] public int runeId;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public ulong heroUid;
		[ProtoMember(5)] public List<DefAbility> abilitys = new List<DefAbility>();
	}

	[ProtoContract]
	public class C2S_RuneList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_RuneList : Extensible
	{
		[ProtoMember(1)] public List<DefRune> runes = new List<DefRune>();
	}
}
