using System.Collections.Generic;
using ProtoBuf;

// Friend list, requests, recommendations and friendship points (FriendDataMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class DefFriend : Extensible
	{
		[ProtoMember(1)] public int friendType;
		[ProtoMember(2)] public ulong accountUid;
		[ProtoMember(3)] public int heroId;
		[ProtoMember(4)] public int level;
		[ProtoMember(5)] public int heroLevel;
		[ProtoMember(6)] public string nickname;
		[ProtoMember(7)] public long loginTime;
		[ProtoMember(8)] public long friendPointTime;
	}

	[ProtoContract]
	public class C2S_FriendList : Extensible
	{
	}

	/// <summary>
	/// The friends, the requests others sent the player and those the player sent.
	/// </summary>
	[ProtoContract]
	public class S2C_FriendList : Extensible
	{
		[ProtoMember(1)] public List<DefFriend> friends = new List<DefFriend>();
		[ProtoMember(2)] public List<DefFriend> receiveFriends = new List<DefFriend>();
		[ProtoMember(3)] public List<DefFriend> sendFriends = new List<DefFriend>();
	}

	[ProtoContract]
	public class C2S_FriendRecommandList : Extensible
	{
	}

	[ProtoContract]
	public class S2C_FriendRecommandList : Extensible
	{
		[ProtoMember(1)] public List<DefFriend> friends = new List<DefFriend>();
	}

	/// <summary>
	/// Asks the player of accountUid, or of nickname when accountUid is 0, to be a friend.
	/// </summary>
	[ProtoContract]
	public class C2S_FriendRequest : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
		[ProtoMember(2)] public string nickname;
	}

	[ProtoContract]
	public class S2C_FriendRequest : Extensible
	{
		[ProtoMember(1)] public DefFriend friend;
	}

	[ProtoContract]
	public class C2S_FriendAccept : Extensible
	{
		[ProtoMember(1)] public List<ulong> accountUids = new List<ulong>();
	}

	[ProtoContract]
	public class S2C_FriendAccept : Extensible
	{
		[ProtoMember(1)] public List<DefFriend> friends = new List<DefFriend>();
	}

	[ProtoContract]
	public class C2S_FriendRefuse : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
	}

	[ProtoContract]
	public class S2C_FriendRefuse : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
	}

	[ProtoContract]
	public class C2S_FriendSendPoint : Extensible
	{
		[ProtoMember(1)] public List<ulong> accountUids = new List<ulong>();
	}

	/// <summary>
	/// The friends given a point, when, and the balances after.
	/// </summary>
	[ProtoContract]
	public class S2C_FriendSendPoint : Extensible
	{
		[ProtoMember(1)] public List<ulong> accountUids = new List<ulong>();
		[ProtoMember(2)] public long friendPointTime;
		[ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
	}
}
