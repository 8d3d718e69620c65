using System.Collections.Generic;
using ProtoBuf;

// The player's guild (GuildMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_GuildInfo : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GuildInfo : Extensible
	{
		[ProtoMember(1)] public DefGuild guild;
		[ProtoMember(2)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}
}
