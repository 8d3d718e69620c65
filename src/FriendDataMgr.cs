using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the friend list, the friend requests received and sent and
/// the recommended players, and relays their changes to static events.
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

	/// <summary>
	/// A friend may be given a friendship point once a day.
	/// </summary>
	public const long FRIEND_POINT_INTERVAL = 86400;

	private readonly List<FriendData> _friendList = new List<FriendData>();
	private readonly List<FriendData> _receiveFriendList = new List<FriendData>();
	private readonly List<FriendData> _sendFriendList = new List<FriendData>();
	private readonly List<FriendData> _recommandFriendList = new List<FriendData>();

	public List<FriendData> friendList { get { return _friendList; } }
	public List<FriendData> receiveFriendList { get { return _receiveFriendList; } }
	public List<FriendData> sendFriendList { get { return _sendFriendList; } }
	public List<FriendData> recommandFriendList { get { return _recommandFriendList; } }

	public void TryFriendList()
	{
		NetworkMgr.GetInstance().Request(new C2S_FriendList());
	}

	public void Recv_FriendList(S2C_FriendList _res)
	{
		SetFriendList(_friendList, _res.friends);
		SetFriendList(_receiveFriendList, _res.receiveFriends);
		SetFriendList(_sendFriendList, _res.sendFriends);

		if (eventChangedFriendList != null)
			eventChangedFriendList();
		if (eventChangedReceiveFriendList != null)
			eventChangedReceiveFriendList();
		if (eventChangedSendFriendList != null)
			eventChangedSendFriendList();
		if (eventChangedCombatFriendList != null)
			eventChangedCombatFriendList();
	}

	/// <summary>
	/// The friend whose hero is taken into the next battle from the combat prepare list.
	/// </summary>
	public FriendData selectedCombatFriend { get; private set; }

	public void SelectCombatFriend(FriendData _friend)
	{
		selectedCombatFriend = _friend;

		if (eventSelectedCombatFriend != null)
			eventSelectedCombatFriend();
	}

	/// <summary>
	/// Sort direction of the friend list by last login: up puts the longest absent first.
	/// </summary>
	private bool _isSortUp = false;

	public void ChangeSortType()
	{
		_isSortUp = !_isSortUp;
		_friendList.Sort((FriendData _left, FriendData _right) => _isSortUp ? _left.lastLoginTime.CompareTo(_right.lastLoginTime) : _right.lastLoginTime.CompareTo(_left.lastLoginTime));

		if (eventChangedSortType != null)
			eventChangedSortType(_isSortUp);
		if (eventChangedFriendList != null)
			eventChangedFriendList();
	}

	public void TryFriendRecommandList()
	{
		NetworkMgr.GetInstance().Request(new C2S_FriendRecommandList());
	}

	public void Recv_FriendRecommandList(S2C_FriendRecommandList _res)
	{
		SetFriendList(_recommandFriendList, _res.friends);

		if (eventChangedRecommandFriendList != null)
			eventChangedRecommandFriendList();
	}

	/// <summary>
	/// Asks the player of _account_uid, or of _nick_name when the uid is 0, to be a friend.
	/// </summary>
	public void TryFriendRequest(ulong _account_uid, string _nick_name)
	{
		C2S_FriendRequest req = new C2S_FriendRequest();
		req.accountUid = _account_uid;
		req.nickname = _nick_name;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The player asked waits in the sent list and leaves the recommended ones.
	/// </summary>
	public void Recv_FriendRequest(S2C_FriendRequest _res)
	{
		if (_res.friend == null)
			return;

		_sendFriendList.Add(MakeFriendData(_res.friend));

		if (0 < _recommandFriendList.RemoveAll(_friend => _friend.friendId == _res.friend.accountUid) && eventChangedRecommandFriendList != null)
			eventChangedRecommandFriendList();
		if (eventChangedSendFriendList != null)
			eventChangedSendFriendList();
	}

	public void TryFriendAccept(List<ulong> _account_uids)
	{
		C2S_FriendAccept req = new C2S_FriendAccept();
		req.accountUids.AddRange(_account_uids);
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The players accepted move from the received requests to the friends.
	/// </summary>
	public void Recv_FriendAccept(S2C_FriendAccept _res)
	{
		for (int i = 0; i < _res.friends.Count; ++i)
		{
			DefFriend def = _res.friends[i];
			_receiveFriendList.RemoveAll(_friend => _friend.friendId == def.accountUid);
			_friendList.Add(MakeFriendData(def));
		}

		if (eventChangedReceiveFriendList != null)
			eventChangedReceiveFriendList();
		if (eventChangedFriendList != null)
			eventChangedFriendList();
	}

	public void TryFriendRefuse(ulong _account_uid)
	{
		C2S_FriendRefuse req = new C2S_FriendRefuse();
		req.accountUid = _account_uid;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_FriendRefuse(S2C_FriendRefuse _res)
	{
		_receiveFriendList.RemoveAll(_friend => _friend.friendId == _res.accountUid);

		if (eventChangedReceiveFriendList != null)
			eventChangedReceiveFriendList();
	}

	/// <summary>
	/// True while the friend has not been given a point in the last day (times in unix seconds).
	/// </summary>
	public bool IsSendableFriendPoint(FriendData _friend)
	{
		return _friend.lastFriendPointTime + FRIEND_POINT_INTERVAL <= GameTime.Time;
	}

	public void TrySendFriendPoint(List<ulong> _account_uids)
	{
		C2S_FriendSendPoint req = new C2S_FriendSendPoint();
		req.accountUids.AddRange(_account_uids);
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// Each friend given a point keeps the time of it; the balances come with the reply.
	/// </summary>
	public void Recv_FriendSendPoint(S2C_FriendSendPoint _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		for (int i = 0; i < _res.accountUids.Count; ++i)
		{
			int index = _friendList.FindIndex(_friend => _friend.friendId == _res.accountUids[i]);
			if (index < 0)
				continue;

			FriendData data = _friendList[index];
			data.lastFriendPointTime = _res.friendPointTime;
			_friendList[index] = data;

			if (eventSendFriendPoint != null)
				eventSendFriendPoint(data.friendId);
		}

		if (eventChangedFriendList != null)
			eventChangedFriendList();
	}

	private static void SetFriendList(List<FriendData> _list, List<DefFriend> _defs)
	{
		_list.Clear();
		for (int i = 0; i < _defs.Count; ++i)
		{
			_list.Add(MakeFriendData(_defs[i]));
		}
	}

	private static FriendData MakeFriendData(DefFriend _def)
	{
		FriendData data = new FriendData();
		data.friendType = _def.friendType;
		data.friendId = _def.accountUid;
		data.heroID = _def.heroId;
		data.playerLevel = _def.level;
		data.heroLevel = _def.heroLevel;
		data.nickName = _def.nickname;
		data.lastLoginTime = _def.loginTime;
		data.lastFriendPointTime = _def.friendPointTime;
		return data;
	}
}
