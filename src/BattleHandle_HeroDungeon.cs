/*
 * Keeps the client-side list of hero dungeons: the player's own and those of friends, fetched from
 * the server by account. FindFriendHeroDungeon sends one list request, guarded by isSendHeroList.
 * InitFriendHeroDungeonData takes the reply and turns each unexpired entry into DungeonData
 * through the hero dungeon sheet. Expired entries are dropped only when GetEndTimeHeroDungeonData,
 * SetEventChangedHeroList or GetMyHeroData run. Later clear counts are written both to the
 * matching entry and to a per-friend dictionary, and the selected dungeon's entry limit gates
 * battle start.
 */
using System;
using System.Collections.Generic;

using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

public partial class BattleHandle_HeroDungeon : BattleHandle
{
	// Static Variable.
	public static event Action<DungeonData> eventSelectedHeroDungeon;
	/// <summary>
	/// Static, so every instance shares it; SetEventChangedHeroList raises it only when an expired
	/// entry was found.
	/// </summary>
	public static event Action eventChangedHeroList;
	/// <summary>
	/// Raised at the end of InitFriendHeroDungeonData, even when the reply list is empty.
	/// </summary>
	public static event Action eventOpenFriendHeroDungeon;

	// Member Variable.
	private readonly List<DungeonData> _dungeonDataList = new List<DungeonData>();
	/// <summary>
	/// Holds every DungeonData built by CreateDungeonData, the player's own included; unlike
	/// _dungeonDataList it is emptied only by a non-empty reply, never when entries expire.
	/// </summary>
	private readonly List<DungeonData> _dungeonMapDataList = new List<DungeonData>();
	/// <summary>
	/// Last clear count reported per friend account ID, kept apart from the DungeonData entries;
	/// ClearDungeonCount empties it.
	/// </summary>
	private readonly Dictionary<ulong, int> _tempCountDic = new Dictionary<ulong, int>();

	/// <summary>
	/// The player's own dungeon, held outside _dungeonDataList, so lookups match it by friend ID
	/// alone.
	/// </summary>
	private DungeonData _myHeroDungeonData = null;
	private DungeonData _selectedDungeonData = null;

	private int _combatScriptID = 0;
	private int _heroListID = 0;
	/// <summary>
	/// Set when a list request goes out and reset when the reply arrives, so FindFriendHeroDungeon
	/// sends at most one request at a time.
	/// </summary>
	public bool isSendHeroList = false;

	// Property.
	public int myDungeonClearCount { get; set; }
	/// <summary>
	/// heroFriendID and heroEndTime together identify the selection; they are copied from a
	/// non-null selection and kept when the selection is cleared.
	/// </summary>
	public ulong heroFriendID { get; set; }
	public long heroEndTime { get; set; }
	public bool isMyHeroDungeon { get; set; }

	public DungeonData selectedDungeonData
	{
		get
		{
			if (null == _selectedDungeonData)
				return null;
			// An expired selection reads as null, though the field still holds it until it is
			// replaced.
			if (IsHeroDungeonEndTime(_selectedDungeonData.lEndTime))
				return null;

			return _selectedDungeonData;
		}
		set
		{
			// Reassigning the same reference does nothing, so the event is not raised twice.
			if (_selectedDungeonData == value)
				return;

			_selectedDungeonData = value;
			if (null != _selectedDungeonData)
			{
				heroFriendID = _selectedDungeonData.ulFriendID;
				heroEndTime = _selectedDungeonData.lEndTime;
			}

			// Assigning null clears the selection but leaves heroFriendID and heroEndTime as they
			// were and raises no event.
			if (null != _selectedDungeonData && null != eventSelectedHeroDungeon)
				eventSelectedHeroDungeon(_selectedDungeonData);
		}
	}

	public BattleHandle_HeroDungeon() : base(GDE_MapType.HeroDungeon) { }

	public void SetEventChangedHeroList()
	{
		if (!CheckHeroDungeonDataUpdate())
			return;

		if (null != eventChangedHeroList)
			eventChangedHeroList();
	}

	public void AddDungeonCount(ulong _friend_id, int _count)
	{
		if (null != _tempCountDic)
		{
			// An existing key is overwritten and a new one is added, so a repeated friend ID keeps
			// only its latest count.
			if (0 < _tempCountDic.Count && _tempCountDic.ContainsKey(_friend_id))
				_tempCountDic[_friend_id] = _count;
			else
				_tempCountDic.Add(_friend_id, _count);
		}
	}

	public void ClearDungeonCount()
	{
		_tempCountDic.Clear();
	}

	public void InitFriendHeroDungeonData(List<DefHeroDungeon> _dungeon_list)
	{
		isSendHeroList = false;

		// 이미 받아온 리스트라면 리셋한다.
		if (null != _dungeon_list && 0 < _dungeon_list.Count)
		{
			_dungeonDataList.Clear();
			_dungeonMapDataList.Clear();
			_myHeroDungeonData = null;

			int max = _dungeon_list.Count;
			for (int i = 0; i < max; ++i)
			{
				AddDungeonDataList(_dungeon_list[i]);
			}
		}

		if (null != eventOpenFriendHeroDungeon)
			eventOpenFriendHeroDungeon();
	}

	private void AddDungeonDataList(DefHeroDungeon _dungeon_data)
	{
		// Entries already past their end time are skipped, and so are entries with no matching
		// sheet row.
		if (true == IsAddDataList(_dungeon_data.endTime))
		{
			// 던전 어드벤쳐 위치를 가져오기.
			GDS_HeroDungeon discovery_script = FindHeroMapScript(_dungeon_data.discoveryGroupId, _dungeon_data.difficultyGroupId);
			if (null != discovery_script)
			{
				// CreateDungeonData also appends to _dungeonMapDataList, so the map list includes
				// the player's own dungeon. If the reply holds several entries for the player's
				// account, the last one stays in _myHeroDungeonData.
				DungeonData dungeon_data = CreateDungeonData(discovery_script, _dungeon_data.endTime, _dungeon_data.nickName, _dungeon_data.accountUid, _dungeon_data.clearCount, _dungeon_data.isEvent);
				// 내 계정의 던전은 내 영웅 던전이다.
				if (null != dungeon_data && AccountMgr.Instance.accountUid == _dungeon_data.accountUid)
					_myHeroDungeonData = dungeon_data;
				else if (null != dungeon_data)
					_dungeonDataList.Add(dungeon_data);
			}
		}
	}

	public void SetClearCount(ulong _friend_id, int _count, long _reset_time)
	{
		// Both the player's own dungeon and friend entries match on friend ID alone here, and the
		// first friend match gets the new count, with the reset time as its end time.
		if (null != _myHeroDungeonData && _myHeroDungeonData.ulFriendID == _friend_id)
		{
			_myHeroDungeonData.iCount = _count;
			_myHeroDungeonData.lEndTime = _reset_time;
		}
		else if (null != _dungeonDataList && 0 < _dungeonDataList.Count)
		{
			DungeonData dungeon_data = _dungeonDataList.Find(delegate (DungeonData _data)
			{
				if (null != _data) return _data.ulFriendID == _friend_id;
				return false;
			});

			if (null != dungeon_data)
			{
				dungeon_data.iCount = _count;
				dungeon_data.lEndTime = _reset_time;
			}
		}

		// The count is recorded per friend even when no entry matched.
		AddDungeonCount(_friend_id, _count);
	}

	/// <summary>
	/// True while heroFriendID and heroEndTime still name a listed dungeon; friend entries must
	/// match both values, the player's own only the ID.
	/// </summary>
	private bool IsSelectDungeonData()
	{
		if (null != _myHeroDungeonData && _myHeroDungeonData.ulFriendID == heroFriendID)
			return true;

		if (null != _dungeonDataList && 0 < _dungeonDataList.Count)
		{
			int index = _dungeonDataList.FindIndex((DungeonData _data) =>
			{
				return null != _data && _data.ulFriendID == heroFriendID && _data.lEndTime == heroEndTime;
			});

			return -1 < index ? true : false;
		}

		return false;
	}

	public int GetSelectClearCount()
	{
		return GetClearCount(heroFriendID, heroEndTime);
	}

	/// <summary>
	/// Friend entries must match both ID and end time, the player's own only the ID; returns 0 when
	/// nothing matches.
	/// </summary>
	public int GetClearCount(ulong _friend_id, long _end_time)
	{
		if (null != _myHeroDungeonData && _myHeroDungeonData.ulFriendID == _friend_id)
		{
			return _myHeroDungeonData.iCount;
		}

		if (null != _dungeonDataList && 0 < _dungeonDataList.Count)
		{
			DungeonData data = _dungeonDataList.Find((DungeonData _data) =>
			{
				return null != _data && _data.ulFriendID == _friend_id && _data.lEndTime == _end_time;
			});

			if (null != data)
				return data.iCount;
		}

		return 0;
	}

	private int GetTempClearCount(ulong _friend_id)
	{
		int count = 0;
		if (null != _tempCountDic && 0 < _tempCountDic.Count)
		{
			// TryGetValue writes 0 to count when the key is missing, so unknown friends read as 0.
			_tempCountDic.TryGetValue(_friend_id, out count);
		}

		return count;
	}

	public void FindFriendHeroDungeon(ulong _account_id, bool _is_clear = false)
	{
		// 서버에 던전 정보 요청하기(첫 진입).
		if (false == isSendHeroList
			&& true == CheckSendHeroDungeonList())
		{
			SendHeroDungeonList(_account_id);

			// With _is_clear, the account's temporary count is reset to 0 alongside the request.
			if (true == _is_clear)
				AddDungeonCount(_account_id, 0);
		}
	}

	private bool CheckSendHeroDungeonList()
	{
		// Sends when nothing unexpired is left, or when exactly one dungeon remains in total: the
		// player's own with no friends, or one friend without the player's own.
		DungeonData data = GetEndTimeHeroDungeonData();
		bool is_send = null == data
			|| null != _myHeroDungeonData && 0 == _dungeonDataList.Count
			|| null == _myHeroDungeonData && 1 == _dungeonDataList.Count;

		return is_send;
	}

	public DungeonData GetEndTimeHeroDungeonData()
	{
		DungeonData data = null;

		// Expired and null friend entries are removed first, so the friend side of the comparison
		// is always unexpired; the player's own entry is not removed here.
		RemoveHeroDungeonList();

		if(null != _myHeroDungeonData && 0 < _dungeonDataList.Count)
		{
			// Sorting puts the soonest end time at index 0; a non-positive end time means no
			// deadline yet sorts first, e.g. end times 500, 0 and 300 order as 0, 300, 500.
			_dungeonDataList.Sort(new HeroDungeonData_Time());
			// On equal end times the friend entry at index 0 is returned.
			if (_myHeroDungeonData.lEndTime < _dungeonDataList[0].lEndTime)
				data = _myHeroDungeonData;
			else
				data = _dungeonDataList[0];
		}
		else if (null != _myHeroDungeonData)
		{
			data = _myHeroDungeonData;
		}
		else if (0 < _dungeonDataList.Count)
		{
			_dungeonDataList.Sort(new HeroDungeonData_Time());
			data = _dungeonDataList[0];
		}

		// Only the player's own entry can be expired at this point; if it ended earliest, null
		// comes back even when friend entries remain.
		return null == data || IsEndTimeHeroDungeon(data.lEndTime) ? data : null;
	}

	public bool IsHeroDungeonData()
	{
		DungeonData data = GetEndTimeHeroDungeonData();
		return null != data ? true : false;
	}

	public DungeonData GetMyHeroData()
	{
		// A map ID of 0 or a passed end time discards the player's own dungeon until the next list
		// reply sets it again.
		if ((null != _myHeroDungeonData && 0 == _myHeroDungeonData.iMapID) || true == IsMyHeroDungeonUpdate())
			_myHeroDungeonData = null;

		return _myHeroDungeonData;
	}

	public List<DungeonData> FindHeroDungeonList()
	{
		// Returns the internal list itself, so callers see later removals and sorting.
		return _dungeonDataList;
	}

	public bool FindHeroDungeonMapList(int _discovery_id, int _difficulty_id, out List<DungeonData> _list)
	{
		// The out list is always new and non-null; the return value only says whether it has
		// entries.
		_list = new List<DungeonData>();
		if (null != _dungeonMapDataList && 0 < _dungeonMapDataList.Count)
		{
			DungeonData data = null;
			int max = _dungeonMapDataList.Count;
			for (int i = 0; i < max; ++i)
			{
				data = _dungeonMapDataList[i];
				if (null != data && data.iGroupID == _discovery_id && data.iDifficultyID == _difficulty_id)
				{
					_list.Add(_dungeonMapDataList[i]);
				}
			}
		}

		return 0 < _list.Count;
	}

	public override bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result)
	{
		return Helper_BattleStage.FindFieldEnemyPosIndex(curMapMobScript, _field_index, out _result);
	}

	public override int GetFieldIndex()
	{
		return 0;
	}

	/// <summary>
	/// Checks run in order and stop at the first failure, starting with the entry limit.
	/// </summary>
	protected override bool IsAble_StartBattleCondition()
	{
		if (false == CheckLimit())
			return false;

		if (false == IsAble_NoOverflowInventory())
			return false;

		if (false == IsAble_CostStamina())
			return false;

		if (false == IsAble_TeamMemberCount())
			return false;

		return true;
	}

	public override void GetContinuePrice(out GDE_PriceType _price_type, out int _value)
	{
		_price_type = GDE_PriceType.Gem;
		// Continuing costs gems, priced by the same shop constant the special dungeon uses.
		_value = GameDB.ShopConst.SpecialDungeonContinue;
	}

	/// <summary>
	/// 던전 시각(endTime)은 서버의 유닉스 초(GameTime). 0 이하는 기한 없음.
	/// </summary>
	static long NowSecond { get { return GameTime.Time; } }

	/// <summary>
	/// 기한이 지났는가.
	/// </summary>
	bool IsHeroDungeonEndTime(long _end_time)
	{
		// Non-positive end times never expire; otherwise expiry starts at the exact second, e.g.
		// end time 1000 is expired at 1000 but not at 999.
		return 0 < _end_time && _end_time <= NowSecond;
	}

	bool IsEndTimeHeroDungeon(long _end_time)
	{
		// True while the end time has not passed, including no-deadline times.
		return false == IsHeroDungeonEndTime(_end_time);
	}

	bool IsAddDataList(long _end_time)
	{
		return false == IsHeroDungeonEndTime(_end_time);
	}

	/// <summary>
	/// 발견 그룹과 난이도 그룹이 같은 영웅 던전 표의 줄.
	/// </summary>
	GDS_HeroDungeon FindHeroMapScript(int _discovery_group, int _difficulty_group)
	{
		GDS_ClientReader.GDS_HeroDungeonMgr reader = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_HeroDungeonMgr>();
		if (null == reader)
			return null;

		// Returns the first match in the reader's iteration order, or null when the reader is
		// missing or nothing matches.
		foreach (GDS_HeroDungeon script in reader.DataList.Values)
		{
			if (null != script && script.DiscoveryGroup == _discovery_group && script.DifficultyGroup == _difficulty_group)
				return script;
		}
		return null;
	}

	DungeonData CreateDungeonData(GDS_HeroDungeon _script, long _end_time, string _nick_name, ulong _account_uid, int _clear_count, bool _is_event)
	{
		if (null == _script)
			return null;

		DungeonData data = new DungeonData(_script, _end_time, _nick_name, _account_uid, _clear_count, _is_event);
		// Every created entry is also kept in _dungeonMapDataList, which FindHeroDungeonMapList
		// searches.
		_dungeonMapDataList.Add(data);
		return data;
	}

	/// <summary>
	/// 친구 영웅 던전 목록 요청. 응답은 InitFriendHeroDungeonData 로 간다.
	/// </summary>
	void SendHeroDungeonList(ulong _account_id)
	{
		// The flag is set before the request, so calls made while waiting do not send again.
		isSendHeroList = true;

		C2S_HeroDungeonList req = new C2S_HeroDungeonList();
		req.accountUid = _account_id;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// 기한이 지난 친구 던전을 지운다. 지운 수를 돌려준다.
	/// </summary>
	int RemoveHeroDungeonList()
	{
		// Null entries are removed along with expired ones.
		return _dungeonDataList.RemoveAll(_data => null == _data || IsHeroDungeonEndTime(_data.lEndTime));
	}

	bool IsMyHeroDungeonUpdate()
	{
		return null != _myHeroDungeonData && IsHeroDungeonEndTime(_myHeroDungeonData.lEndTime);
	}

	/// <summary>
	/// 목록에 바뀐 것(기한이 지나 빠진 던전)이 있는가.
	/// </summary>
	bool CheckHeroDungeonDataUpdate()
	{
		// Removal runs first as a side effect; the player's own expired entry is only reported
		// here, not removed.
		bool removed = 0 < RemoveHeroDungeonList();
		return removed || IsMyHeroDungeonUpdate();
	}

	/// <summary>
	/// 고른 던전의 입장 횟수가 한도 안인가.
	/// </summary>
	bool CheckLimit()
	{
		DungeonData data = selectedDungeonData;
		if (null == data)
			return true;

		// No selection, including an expired one, passes. A limit of 0 or less means unlimited;
		// e.g. limit 3 allows entry at counts 0 to 2 and blocks at 3.
		return data.iLimitCount <= 0 || data.iCount < data.iLimitCount;
	}
}
