using System.Collections.Generic;
using ProtoBuf;

// Level-up package rewards (GameEventMgr).
namespace ProtoDefine.GameProtocol
{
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
	/// check was just made (its reward is given with it).
	/// </summary>
	[ProtoContract]
	public class S2C_AttendanceInfo : Extensible
	{
		[ProtoMember(1)] public int attendanceCount;
		[ProtoMember(2)] public int beginnerAttendanceCount;
		[ProtoMember(3)] public bool isNewAttendance;
		[ProtoMember(4)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}

	[ProtoContract]
	public class S2C_LevelupPackageReward : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public int level;
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
