using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the friend list and relays its changes to static events.
/// </summary>
public class FriendDataMgr
{
	private static FriendDataMgr _instance = null;
	public static FriendDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new FriendDataMgr();
			return _instance;
		}
	}

	public static event Action	eventChangedFriendList;
	public static event Action	eventChangedSendFriendList;
	public static event Action	eventChangedReceiveFriendList;
	public static event Action	eventChangedRecommandFriendList;
	public static event Action	eventChangedCombatFriendList;
	public static event Action	eventSelectedCombatFriend;
	public static event Action<bool>	eventChangedSortType;
	public static event Action<ulong>	eventSendFriendPoint;

	private readonly List<FriendData> _friendList = new List<FriendData>();

	public List<FriendData> friendList { get { return _friendList; } }

	public void TryFriendList()
	{
		NetworkMgr.GetInstance().Request(new C2S_FriendList());
	}

	public void Recv_FriendList(S2C_FriendList _res)
	{
		_friendList.Clear();
		for (int i = 0; i < _res.friends.Count; ++i)
		{
			DefFriend def = _res.friends[i];
			FriendData data = new FriendData();
			data.friendType = def.friendType;
			data.friendId = def.accountUid;
			data.heroID = def.heroId;
			data.playerLevel = def.level;
			data.heroLevel = def.heroLevel;
			data.nickName = def.nickname;
			data.lastLoginTime = def.loginTime;
			data.lastFriendPointTime = def.friendPointTime;
			_friendList.Add(data);
		}

		if (eventChangedFriendList != null)
			eventChangedFriendList();
	}
}
