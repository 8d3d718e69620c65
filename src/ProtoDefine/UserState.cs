using System.Collections.Generic;
using ProtoBuf;

// The player's state in the game modes, asked for once after the login (the arenas, the
// expedition, the endless tower, the explorations under way, the mode tickets, the special
// dungeons' rotation with their end times, the ancient god raid's open group with its times and the
// game events).
namespace ProtoDefine.GameProtocol
{
	/// <summary>
	/// clearFloors holds the highest cleared floor by difficulty: Normal, Hard, Hell. seasonReset is
	/// when the monthly season ends (GameTime seconds).
	/// </summary>
	[ProtoContract]
	public class DefPlayerEndlessTower : Extensible
	{
		[ProtoMember(1)] public List<int> clearFloors = new List<int>();
		[ProtoMember(2)] public long seasonReset;
	}

	/// <summary>
	/// Mode tickets; the refresh times are the seconds left until the next ticket.
	/// </summary>
	[ProtoContract]
	public class DefPlayerTicket : Extensible
	{
		[ProtoMember(1)] public int arena;
		[ProtoMember(2)] public int arenaRefreshTime;
		[ProtoMember(3)] public int arenaMinor;
		[ProtoMember(4)] public int arenaMinorRefreshTime;
		[ProtoMember(5)] public int teamArena;
		[ProtoMember(6)] public int worldTeamArena;
		[ProtoMember(7)] public int endlessTower;
		[ProtoMember(8)] public int guildRaid;
	}

	[ProtoContract]
	public class C2S_UserState : Extensible
	{
	}

	[ProtoContract]
	public class S2C_UserState : Extensible
	{
		[ProtoMember(1)] public DefPlayerPVP pvp;
		[ProtoMember(2)] public DefPlayerPVP pvm;
		[ProtoMember(3)] public DefPlayerPVP teamPvp;
		[ProtoMember(4)] public DefPlayerPVP worldPvp;
		[ProtoMember(5)] public DefPlayerExpedition expedition;
		[ProtoMember(6)] public DefPlayerEndlessTower endlessTower;
		[ProtoMember(7)] public DefPlayerTicket ticket;
		[ProtoMember(8)] public List<DefExplore> explores = new List<DefExplore>();
		[ProtoMember(9)] public int specialDungeonRotation;
		[ProtoMember(10)] public List<DefSpecialDungeonExpire> specialDungeonExpires = new List<DefSpecialDungeonExpire>();
		[ProtoMember(11)] public DefAncientGodRaidActiveInfo ancientGodRaid;
		[ProtoMember(12)] public List<DefGameEvent> gameEvents = new List<DefGameEvent>();
	}
}
