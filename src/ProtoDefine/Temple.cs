using System.Collections.Generic;
using ProtoBuf;

// Hero summons (TempleMgr).
namespace ProtoDefine.GameProtocol
{
	/// <summary>
	/// Field numbers are the tags shared with the server. Renaming a field is harmless, but
	/// renumbering one breaks decoding.
	/// </summary>
	[ProtoContract]
	public class C2S_ActorSummon : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public int itemId;
	}

	[ProtoContract]
	public class S2C_ActorSummon : Extensible
	{
		[ProtoMember(1)] public List<DefHero> heroes = new List<DefHero>();
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public List<DefAccessory> accessories = new List<DefAccessory>();
		[ProtoMember(4)] public List<DefItem> items = new List<DefItem>();
		[ProtoMember(5)] public List<int> mileages = new List<int>();
	}

	[ProtoContract]
	public class C2S_MileageInfo : Extensible
	{
	}

	/// <summary>
	/// The summon mileage of each eMileageType, by its value.
	/// </summary>
	[ProtoContract]
	public class S2C_MileageInfo : Extensible
	{
		[ProtoMember(1)] public List<int> mileages = new List<int>();
	}

	[ProtoContract]
	public class C2S_MileageReward : Extensible
	{
		[ProtoMember(1)] public int mileType;
		[ProtoMember(2)] public int itemId;
		[ProtoMember(3)] public int reqMile;
	}

	[ProtoContract]
	public class S2C_MileageReward : Extensible
	{
		[ProtoMember(1)] public int mileType;
		[ProtoMember(2)] public List<int> mileages = new List<int>();
		[ProtoMember(3)] public List<DefItem> items = new List<DefItem>();
	}

	/// <summary>
	/// Fuses the material heroes (held, at max level) into the combine row's result hero.
	/// </summary>
	[ProtoContract]
	public class C2S_ActorCombine : Extensible
	{
		[ProtoMember(1)] public int combineId;
		/// <summary>
		/// These are ulong uids of held hero instances, unlike the int table id in resultHeroId.
		/// </summary>
		[ProtoMember(2)] public List<ulong> materialUids = new List<ulong>();
		[ProtoMember(3)] public int resultHeroId;
	}

	[ProtoContract]
	public class S2C_ActorCombine : Extensible
	{
		/// <summary>
		/// This is a single hero, not a list. It has no initializer, so it is null when the field
		/// is absent.
		/// </summary>
		[ProtoMember(1)] public DefHero hero;
		[ProtoMember(2)] public List<ulong> materialUids = new List<ulong>();
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
