using System.Collections.Generic;
using ProtoBuf;

// Shop purchases (ShopMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_ShopBuy : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public int count;
	}

	[ProtoContract]
	public class S2C_ShopBuy : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public List<DefItem> items = new List<DefItem>();
		[ProtoMember(4)] public int buyCount;
		[ProtoMember(5)] public List<DefItemDuration> durations = new List<DefItemDuration>();
		[ProtoMember(6)] public List<DefHero> heroes = new List<DefHero>();
		[ProtoMember(7)] public List<DefRune> runes = new List<DefRune>();
		[ProtoMember(8)] public DefAccount account;
	}

	/// <summary>
	/// A bought goods that lasts (a daily gem package): its shop id, until when it lasts and when
	/// its daily reward was last given, in Unix seconds.
	/// </summary>
	[ProtoContract]
	public class DefItemDuration : Extensible
	{
		[ProtoMember(1)] public int durationType;
		[ProtoMember(2)] public int itemId;
		[ProtoMember(3)] public long endDate;
		[ProtoMember(4)] public long rewardDate;
	}

	/// <summary>
	/// How often the account bought one goods since its limit last reset.
	/// </summary>
	[ProtoContract]
	public class DefShopLimit : Extensible
	{
		[ProtoMember(1)] public int shopId;
		[ProtoMember(2)] public int count;
	}

	[ProtoContract]
	public class C2S_ShopLimitList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_ShopLimitList : Extensible
	{
		[ProtoMember(1)] public List<DefShopLimit> limits = new List<DefShopLimit>();
		[ProtoMember(2)] public List<DefItemDuration> durations = new List<DefItemDuration>();
		[ProtoMember(3)] public List<int> levelupRewardLevels = new List<int>();
	}

	/// <summary>
	/// One slot of the random shop: its row of the random shop sheet (scriptId), and for a rune
	/// its rune id and abilities.
	/// </summary>
	[ProtoContract]
	public class DefRandomShopItem : Extensible
	{
		[ProtoMember(1)] public int seqId;
		[ProtoMember(2)] public int scriptId;
		[ProtoMember(3)] public bool isBuy;
		[ProtoMember(4)] public bool isLock;
		[ProtoMember(5)] public int runeId;
		[ProtoMember(6)] public List<DefAbility> abilitys = new List<DefAbility>();
	}

	[ProtoContract]
	public class C2S_RandomShopList : Extensible
	{
	}

	/// <summary>
	/// The slots and the time (Unix seconds) they are drawn anew.
	/// </summary>
	[ProtoContract]
	public class S2C_RandomShopList : Extensible
	{
		[ProtoMember(1)] public List<DefRandomShopItem> items = new List<DefRandomShopItem>();
		[ProtoMember(2)] public long resetTime;
	}

	[ProtoContract]
	public class C2S_RandomShopBuy : Extensible
	{
		[ProtoMember(1)] public int seqId;
	}

	[ProtoContract]
	public class S2C_RandomShopBuy : Extensible
	{
		[ProtoMember(1)] public int seqId;
		[ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
		[ProtoMember(3)] public List<DefItem> items = new List<DefItem>();
		[ProtoMember(4)] public List<DefHero> heroes = new List<DefHero>();
		[ProtoMember(5)] public List<DefRune> runes = new List<DefRune>();
	}
}
