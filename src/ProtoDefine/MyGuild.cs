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

	[ProtoContract]
	public class C2S_GuildRecommandList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GuildRecommandList : Extensible
	{
		[ProtoMember(1)] public List<DefGuildRecommand> guilds = new List<DefGuildRecommand>();
	}

	[ProtoContract]
	public class C2S_GuildSearch : Extensible
	{
		[ProtoMember(1)] public string guildName;
	}

	/// <summary>
	/// No guild when none has the name.
	/// </summary>
	[ProtoContract]
	public class S2C_GuildSearch : Extensible
	{
		[ProtoMember(1)] public DefGuild guild;
		[ProtoMember(2)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}

	[ProtoContract]
	public class C2S_GuildCheckName : Extensible
	{
		[ProtoMember(1)] public string guildName;
	}

	[ProtoContract]
	public class S2C_GuildCheckName : Extensible
	{
		[ProtoMember(1)] public bool isUsable;
	}

	[ProtoContract]
	public class C2S_GuildCreate : Extensible
	{
		[ProtoMember(1)] public string guildName;
		[ProtoMember(2)] public string intro;
		[ProtoMember(3)] public int joinType;
		[ProtoMember(4)] public int markType;
		[ProtoMember(5)] public int markColor;
		[ProtoMember(6)] public int markbType;
	}

	[ProtoContract]
	public class S2C_GuildCreate : Extensible
	{
		[ProtoMember(1)] public DefGuild guild;
		[ProtoMember(2)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}

	[ProtoContract]
	public class C2S_GuildJoin : Extensible
	{
		[ProtoMember(1)] public ulong guildUid;
	}

	/// <summary>
	/// state is a GuildJoinAcceptState: Request waits for the guild's answer, Accepted joined at once.
	/// </summary>
	[ProtoContract]
	public class S2C_GuildJoin : Extensible
	{
		[ProtoMember(1)] public ulong guildUid;
		[ProtoMember(2)] public int state;
	}
}
