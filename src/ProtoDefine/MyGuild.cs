using System.Collections.Generic;
using ProtoBuf;

// The player's guild, its join requests and posts (GuildMgr).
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
		// with no guild: the guild my join request waits on (members are its), else null
		[ProtoMember(3)] public DefGuild joinRequestGuild;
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

	[ProtoContract]
	public class C2S_GuildJoinRequestList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GuildJoinRequestList : Extensible
	{
		[ProtoMember(1)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}

	[ProtoContract]
	public class C2S_GuildJoinAccept : Extensible
	{
		[ProtoMember(1)] public List<ulong> accountUids = new List<ulong>();
		[ProtoMember(2)] public bool isAccept;
	}

	/// <summary>
	/// The requests answered, and the members they made when accepted.
	/// </summary>
	[ProtoContract]
	public class S2C_GuildJoinAccept : Extensible
	{
		[ProtoMember(1)] public List<ulong> accountUids = new List<ulong>();
		[ProtoMember(2)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}

	/// <summary>
	/// logType is a GuildLogTypeCL; a page of the newest entries older than lastLogUid (0: the newest).
	/// </summary>
	[ProtoContract]
	public class C2S_GuildLogList : Extensible
	{
		[ProtoMember(1)] public int logType;
		[ProtoMember(2)] public ulong lastLogUid;
	}

	[ProtoContract]
	public class S2C_GuildLogList : Extensible
	{
		[ProtoMember(1)] public int logType;
		[ProtoMember(2)] public List<DefGuildLog> logs = new List<DefGuildLog>();
	}

	[ProtoContract]
	public class C2S_GuildPostWrite : Extensible
	{
		[ProtoMember(1)] public string message;
	}

	[ProtoContract]
	public class S2C_GuildPostWrite : Extensible
	{
		[ProtoMember(1)] public DefGuildLog post;
	}
}
