using System.Collections.Generic;
using ProtoBuf;

// Owned accessories (AccessoryDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class DefAccessory : Extensible
	{
		[ProtoMember(1)] public ulong accessoryUid;
		[ProtoMember(2)] public int accessoryId;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public ulong heroUid;
		[ProtoMember(5)] public List<DefAbility> abilitys = new List<DefAbility>();
	}

	[ProtoContract]
	public class C2S_AccessoryList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_AccessoryList : Extensible
	{
		[ProtoMember(1)] public List<DefAccessory> accessories = new List<DefAccessory>();
	}

	/// <summary>
	/// Puts a held accessory on a held hero (in its type's slot), or takes it off with heroUid 0.
	/// </summary>
	[ProtoContract]
	public class C2S_AccessoryEquip : Extensible
	{
		[ProtoMember(1)] public ulong accessoryUid;
		[ProtoMember(2)] public ulong heroUid;
	}

	[ProtoContract]
	public class S2C_AccessoryEquip : Extensible
	{
		[ProtoMember(1)] public ulong accessoryUid;
		[ProtoMember(2)] public ulong heroUid;
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}

	[ProtoContract]
	public class C2S_AccessorySell : Extensible
	{
		[ProtoMember(1)] public List<ulong> accessoryUids = new List<ulong>();
	}

	[ProtoContract]
	public class S2C_AccessorySell : Extensible
	{
		[ProtoMember(1)] public List<ulong> accessoryUids = new List<ulong>();
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}

	/// <summary>
	/// Feeds material accessories to one (enhance: it gains their exp), or promotes it with one
	/// material of its own kind (promote: it becomes its next grade).
	/// </summary>
	[ProtoContract]
	public class C2S_AccessoryEnhance : Extensible
	{
		[ProtoMember(1)] public ulong accessoryUid;
		[ProtoMember(2)] public List<ulong> materialUids = new List<ulong>();
		[ProtoMember(3)] public int exp;
		[ProtoMember(4)] public int level;
		[ProtoMember(5)] public bool isPromote;
		[ProtoMember(6)] public int nextAccessoryId;
	}

	[ProtoContract]
	public class S2C_AccessoryEnhance : Extensible
	{
		[ProtoMember(1)] public DefAccessory accessory;
		[ProtoMember(2)] public int exp;
		[ProtoMember(3)] public List<ulong> materialUids = new List<ulong>();
		[ProtoMember(4)] public bool isPromote;
		[ProtoMember(5)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
