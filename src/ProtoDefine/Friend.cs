using System.Collections.Generic;
using ProtoBuf;

// Friend list (FriendDataMgr).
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

	[ProtoContract]
	public class S2C_FriendList : Extensible
	{
		[ProtoMember(1)] public List<DefFriend> friends = new List<DefFriend>();
	}
}
