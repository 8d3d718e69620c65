using System.Collections.Generic;
using ProtoBuf;

// Hero growth: feeding heroes (growup), promotion, transcendence and awake skills, the profile hero
// (ActorDataMgr) and hero slots (AccountMgr). The reply carries
// the grown hero, the heroes used up and the account's currencies after paying.
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_HeroGrowup : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
		[ProtoMember(2)] public List<ulong> ingredientUids = new List<ulong>();
		[ProtoMember(3)] public int addExp;
		[ProtoMember(4)] public int gold;
		[ProtoMember(5)] public int addAwakePoint;
	}

	[ProtoContract]
	public class S2C_HeroGrowup : Extensible
	{
		[ProtoMember(1)] public DefHero hero;
		[ProtoMember(2)] public List<ulong> ingredientUids = new List<ulong>();
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}

	[ProtoContract]
	public class C2S_HeroPromote : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
		[ProtoMember(2)] public List<ulong> ingredientUids = new List<ulong>();
		[ProtoMember(3)] public int nextHeroId;
		[ProtoMember(4)] public int gold;
	}

	[ProtoContract]
	public class S2C_HeroPromote : Extensible
	{
		[ProtoMember(1)] public DefHero hero;
		[ProtoMember(2)] public List<ulong> ingredientUids = new List<ulong>();
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}

	[ProtoContract]
	public class C2S_HeroTranscend : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
		[ProtoMember(2)] public ulong ingredientUid;
		[ProtoMember(3)] public int gold;
		[ProtoMember(4)] public int itemId;
	}

	[ProtoContract]
	public class S2C_HeroTranscend : Extensible
	{
		[ProtoMember(1)] public DefHero hero;
		[ProtoMember(2)] public ulong ingredientUid;
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(4)] public List<DefItem> items = new List<DefItem>();
	}

	/// <summary>
	/// The account's profile (leader) hero.
	/// </summary>
	[ProtoContract]
	public class C2S_ChangeProfileHero : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
	}

	[ProtoContract]
	public class S2C_ChangeProfileHero : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
	}

	/// <summary>
	/// More hero slots for the account; the reply carries the new number of slots.
	/// </summary>
	[ProtoContract]
	public class C2S_ExpandHeroSlot : Extensible
	{
		[ProtoMember(1)] public int addCount;
		[ProtoMember(2)] public int gem;
	}

	[ProtoContract]
	public class S2C_ExpandHeroSlot : Extensible
	{
		[ProtoMember(1)] public int maxHeroSlot;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}

	/// <summary>
	/// An awake skill taken into a hero's awake slot (grade 0) or upgraded to a grade.
	/// </summary>
	[ProtoContract]
	public class C2S_SetAwakeSkill : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
		[ProtoMember(2)] public int slotIndex;
		[ProtoMember(3)] public int skillId;
		[ProtoMember(4)] public int grade;
		[ProtoMember(5)] public int gold;
	}

	[ProtoContract]
	public class S2C_SetAwakeSkill : Extensible
	{
		[ProtoMember(1)] public ulong heroUid;
		[ProtoMember(2)] public int slotIndex;
		[ProtoMember(3)] public int skillId;
		[ProtoMember(4)] public int grade;
		[ProtoMember(5)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
