using System.Collections.Generic;
using ProtoBuf;

// Level-up package rewards and the game events the server runs (GameEventMgr).
namespace ProtoDefine.GameProtocol
{
	/// <summary>
	/// A game event of the server: its GDE_EventType, value and time (unix seconds); a hero dungeon
	/// event names its dungeon groups.
	/// </summary>
	[ProtoContract]
	public class DefGameEvent : Extensible
	{
		[ProtoMember(1)] public int eventId;
		[ProtoMember(2)] public long startTime;
		[ProtoMember(3)] public long endTime;
		[ProtoMember(4)] public int eventType;
		[ProtoMember(5)] public int eventValue;
		[ProtoMember(6)] public int difficultyGroupId;
		[ProtoMember(7)] public int discoveryGroupId;
	}

	[ProtoContract]
	public class C2S_LevelupPackageReward : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public int level;
	}

	[ProtoContract]
	public class C2S_AttendanceInfo : Extensible
	{
	}

	/// <summary>
	/// Days checked in this attendance cycle and in the beginner one; isNewAttendance when today's
	/// check was just made (its reward is given with it: the balances, items and stamina after it, and
	/// the hero it gave).
	/// </summary>
	[ProtoContract]
	public class S2C_AttendanceInfo : Extensible
	{
		[ProtoMember(1)] public int attendanceCount;
		[ProtoMember(2)] public int beginnerAttendanceCount;
		[ProtoMember(3)] public bool isNewAttendance;
		[ProtoMember(4)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(5)] public List<DefItem> items = new List<DefItem>();
		[ProtoMember(6)] public int stamina;
		[ProtoMember(7)] public List<DefHero> heroes = new List<DefHero>();
	}

	[ProtoContract]
	public class S2C_LevelupPackageReward : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public int level;
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
