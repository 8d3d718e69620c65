using System.Collections.Generic;
using ProtoBuf;

// Owned runes and their option change (RuneDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class DefRune : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
		[ProtoMember(2)] public int runeId;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public ulong heroUid;
		[ProtoMember(5)] public List<DefAbility> abilitys = new List<DefAbility>();
	}

	[ProtoContract]
	public class C2S_RuneList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_RuneList : Extensible
	{
		[ProtoMember(1)] public List<DefRune> runes = new List<DefRune>();
	}

	/// <summary>
	/// Puts a held rune on a held hero (in its type's slot; one already there comes off), or takes
	/// it off with heroUid 0.
	/// </summary>
	[ProtoContract]
	public class C2S_RuneEquip : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
		[ProtoMember(2)] public ulong heroUid;
	}

	[ProtoContract]
	public class S2C_RuneEquip : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
		[ProtoMember(2)] public ulong heroUid;
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}

	/// <summary>
	/// Sells runes (sell) or breaks them into dust and jewels (disassemble).
	/// </summary>
	[ProtoContract]
	public class C2S_RuneSell : Extensible
	{
		[ProtoMember(1)] public List<ulong> runeUids = new List<ulong>();
		[ProtoMember(2)] public bool isDisassemble;
	}

	[ProtoContract]
	public class S2C_RuneSell : Extensible
	{
		[ProtoMember(1)] public List<ulong> runeUids = new List<ulong>();
		[ProtoMember(2)] public bool isDisassemble;
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(4)] public List<DefItem> items = new List<DefItem>();
		[ProtoMember(5)] public List<DefReward> rewards = new List<DefReward>();
	}

	[ProtoContract]
	public class C2S_RuneEnhance : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
	}

	/// <summary>
	/// The rune's level after the try; isSuccess when it went up.
	/// </summary>
	[ProtoContract]
	public class S2C_RuneEnhance : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
		[ProtoMember(2)] public int level;
		[ProtoMember(3)] public bool isSuccess;
		[ProtoMember(4)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}

	/// <summary>
	/// Crafts a rune of a rune craft row; the new rune comes back.
	/// </summary>
	[ProtoContract]
	public class C2S_RuneCraft : Extensible
	{
		[ProtoMember(1)] public int craftId;
		[ProtoMember(2)] public int runeId;
	}

	[ProtoContract]
	public class S2C_RuneCraft : Extensible
	{
		[ProtoMember(1)] public DefRune rune;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public List<DefItem> items = new List<DefItem>();
	}

	/// <summary>
	/// Turns materials into a result item by a transmute row.
	/// </summary>
	[ProtoContract]
	public class C2S_Transmute : Extensible
	{
		[ProtoMember(1)] public int transmuteId;
	}

	[ProtoContract]
	public class S2C_Transmute : Extensible
	{
		[ProtoMember(1)] public int transmuteId;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public List<DefItem> items = new List<DefItem>();
	}

	/// <summary>
	/// Slots count from 1 (the sub options after the main one); fixed slots keep their option.
	/// </summary>
	[ProtoContract]
	public class C2S_RuneOptionChange : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
		[ProtoMember(2)] public List<int> fixSlots = new List<int>();
	}

	[ProtoContract]
	public class S2C_RuneOptionChange : Extensible
	{
		[ProtoMember(1)] public ulong runeUid;
		[ProtoMember(2)] public int slot;
		[ProtoMember(3)] public DefAbility ability;
		[ProtoMember(4)] public int optionChangeCount;
		[ProtoMember(5)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
