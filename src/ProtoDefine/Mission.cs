using System.Collections.Generic;
using ProtoBuf;

// Mission rewards (MissionMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_MissionReward : Extensible
	{
		[ProtoMember(1)] public int dayType;
		[ProtoMember(2)] public int missionType;
	}

	[ProtoContract]
	public class S2C_MissionReward : Extensible
	{
		[ProtoMember(1)] public int missionType;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public int dayType;
		[ProtoMember(4)] public List<DefItem> items = new List<DefItem>();
	}

	/// <summary>
	/// The progress of one daily or weekly mission, and whether its reward was taken.
	/// </summary>
	[ProtoContract]
	public class DefMission : Extensible
	{
		[ProtoMember(1)] public int dayType;
		[ProtoMember(2)] public int missionType;
		[ProtoMember(3)] public int count;
		[ProtoMember(4)] public bool isReward;
	}

	/// <summary>
	/// The progress of one achievement (GDS_Achieve id), and whether its reward was taken.
	/// </summary>
	[ProtoContract]
	public class DefAchieve : Extensible
	{
		[ProtoMember(1)] public int achieveId;
		[ProtoMember(2)] public int count;
		[ProtoMember(3)] public bool isReward;
	}

	[ProtoContract]
	public class C2S_MissionList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_MissionList : Extensible
	{
		[ProtoMember(1)] public List<DefMission> missions = new List<DefMission>();
		[ProtoMember(2)] public List<DefAchieve> achieves = new List<DefAchieve>();
	}

	[ProtoContract]
	public class C2S_AchieveReward : Extensible
	{
		[ProtoMember(1)] public int achieveId;
	}

	[ProtoContract]
	public class S2C_AchieveReward : Extensible
	{
		[ProtoMember(1)] public int achieveId;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public List<DefItem> items = new List<DefItem>();
	}
}
