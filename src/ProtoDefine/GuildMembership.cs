using System.Collections.Generic;
using ProtoBuf;

// Changes to who is in the player's guild: master handover, banishment, leaving and disbanding (GuildMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_GuildChangeMaster : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
	}

	/// <summary>
	/// The members whose grade changed: the new master and the one who handed over.
	/// </summary>
	[ProtoContract]
	public class S2C_GuildChangeMaster : Extensible
	{
		[ProtoMember(1)] public List<DefGuildMember> members = new List<DefGuildMember>();
	}

	[ProtoContract]
	public class C2S_GuildBanish : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
	}

	[ProtoContract]
	public class S2C_GuildBanish : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
	}

	[ProtoContract]
	public class C2S_GuildLeave : Extensible
	{
	}

	[ProtoContract]
	public class S2C_GuildLeave : Extensible
	{
	}

	/// <summary>
	/// isCancel withdraws the disband under way.
	/// </summary>
	[ProtoContract]
	public class C2S_GuildDestroy : Extensible
	{
		[ProtoMember(1)] public bool isCancel;
	}

	/// <summary>
	/// state and destroyTime as DefGuild's state and updateDate: state 0 is no disband under way.
	/// </summary>
	[ProtoContract]
	public class S2C_GuildDestroy : Extensible
	{
		[ProtoMember(1)] public int state;
		[ProtoMember(2)] public long destroyTime;
	}
}
