/*
 * Manages special dungeons: a rotation ID from the game data picks up to six dungeon groups, and
 * each group gets a list of DungeonData sorted by difficulty type. Assigning curRotationID
 * rebuilds those lists, and InitEndTimeList then stamps server end times onto every map of a
 * group. Selecting a group picks the map last chosen in that group when one was saved. Selecting a
 * map saves it as that choice and moves the current map to it. Field indices above 2 read enemies
 * from the boss mob script, lower ones from the current map's.
 */
using System;
using System.Collections.Generic;

using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

public partial class BattleHandle_SpecialDungeon : BattleHandle
{
	// Static Variable.
	public static event Action<DungeonData> eventSelectedSpecialDungeonGroup;
	public static event Action<DungeonData> eventSelectedSpecialDungeonMap;
	public static event Action<int> eventSelectedBoss;
	/// <summary>
	/// Raised by SetEventChangedSpecialList, which also runs when the expired-map message box
	/// closes.
	/// </summary>
	public static event Action eventChangedSpecialList;
	public static event Action eventChangedRotationID;

	// Member Variable.
	private int _combatScriptID = 0;
	/// <summary>
	/// Starts at 0, so assigning 0 builds nothing; InitDungeonData forces a rebuild for the current
	/// ID.
	/// </summary>
	private int _curRotationID = 0;
	public List<int> rotationGroupIDList { get { return _rotationGroupIDList; } }

	private DungeonData _selectDungeonGroupData = null;
	private DungeonData _selectDungeonData = null;
	/// <summary>
	/// Maps each group ID to its dungeons ordered by difficulty type; InitDungeonDataList rebuilds
	/// it whole.
	/// </summary>
	private readonly Dictionary<int, List<DungeonData>> _dungeonDataDic;
	/// <summary>
	/// Last map chosen per group ID; it is not cleared when the rotation changes.
	/// </summary>
	private Dictionary<int, DungeonData> _dicSaveSelectMap = null;
	/// <summary>
	/// Group IDs of the current rotation in sheet column order, without duplicates or non-positive
	/// IDs.
	/// </summary>
	private readonly List<int> _rotationGroupIDList;


	public BattleHandle_SpecialDungeon() : base(GDE_MapType.SpecialDungeon)
	{
		_dungeonDataDic = new Dictionary<int, List<DungeonData>>();
		_dicSaveSelectMap = new Dictionary<int, DungeonData>();
		_rotationGroupIDList = new List<int>();
	}

	// Property.
	public GDS_Map bossMapScript { get; private set; }
	public GDS_MapMobInfo bossMapMobScript { get; private set; }

	public int shortestTime { get; set; }
	public int curRotationID
	{
		get{ return _curRotationID; }
		set
		{
			// Only a real change rebuilds the lists and raises the event.
			if (_curRotationID != value)
			{
				_curRotationID = value;

				// Rebuilding creates new DungeonData objects, so end times applied earlier by
				// InitEndTimeList are not carried over.
				InitDungeonDataList();

				if (null != eventChangedRotationID)
					eventChangedRotationID();
			}
		}
	}

	public DungeonData selectDugeonGroup
	{
		get
		{
			if (null == _selectDungeonGroupData)
				return null;
			if (IsRaidDungeonEndTime(_selectDungeonGroupData.lEndTime))
				return null;

			return _selectDungeonGroupData;
		}
		set
		{
			if (_selectDungeonGroupData == value)
				return;

			// An expired group is stored as null and raises no event, yet the map lookup below
			// still receives the original value.
			_selectDungeonGroupData = null != value && IsRaidDungeonEndTime(value.lEndTime) ? null : value;

			// With selectGroup true, the map last chosen in this group wins over the passed entry;
			// a null value clears the map selection.
			selectDugeonData = GetSelectedDugeonMapData(value, true);

			if (null != _selectDungeonGroupData && null != eventSelectedSpecialDungeonGroup)
				eventSelectedSpecialDungeonGroup(value);
		}
	}

	public DungeonData selectDugeonData
	{
		get
		{
			if (null == _selectDungeonData)
				return null;
			if (IsRaidDungeonEndTime(_selectDungeonData.lEndTime))
				return null;

			return _selectDungeonData;
		}
		set
		{
			// There is no same-value check, so each assignment saves the map as its group's
			// choice, calls SetMap and raises the event again.
			_selectDungeonData = GetSelectedDugeonMapData(value, false);

			if (null != _selectDungeonData)
				SetMap(_selectDungeonData.iMapID);

			if (null != _selectDungeonData && null != eventSelectedSpecialDungeonMap)
				eventSelectedSpecialDungeonMap(_selectDungeonData);
		}
	}

	public void SetEventChangedSpecialList()
	{
		if (null != eventChangedSpecialList)
			eventChangedSpecialList();
	}

	public void InitEndTimeList(List<DefSpecialDungeonExpire> _special_dungeon_expire)
	{
		if (null != _special_dungeon_expire && 0 < _special_dungeon_expire.Count)
		{
			DefSpecialDungeonExpire data = null;

			int max = _special_dungeon_expire.Count;
			for (int i = 0; i < max; i++)
			{
				data = _special_dungeon_expire[i];
				if(null != data)
				{
					// Infinite dungeons get -1, which IsRaidDungeonEndTime never treats as
					// expired.
					long endTime = data.isInfinite ? -1 : data.endTime;
					RefreshExpireTime(data.dungeonId, endTime);
				}
			}
		}
	}

	void RefreshExpireTime(int groupID, long endTime)
	{
		List<DungeonData> listData;
		// Groups not in the current rotation are ignored, and every map of a group gets the same
		// end time.
		if( _dungeonDataDic.TryGetValue(groupID, out listData))
		{
			for (int i = 0, max = listData.Count; i < max; i++)
			{
				listData[i].lEndTime = endTime;
			}
		}
	}

	public void SetEventSelectedBoss(int _group_id)
	{
		if (null != eventSelectedBoss)
			eventSelectedBoss(_group_id);
	}


	public void InitDungeonData()
	{
		InitDungeonDataList();
	}

	public DungeonData GetFirstDungeonData(int groupID)
	{
		List<DungeonData> listData;
		if (_dungeonDataDic.TryGetValue(groupID, out listData ) && listData.Count > 0)
		{
			// Given the sort in InitDungeonDataList, this is the lowest difficulty type.
			return listData[0];
		}

		return null;
	}


	public List<DungeonData> FindSpecialDungeonMapList(int _group_id)
	{
		List<DungeonData> listData;
		if (_dungeonDataDic.TryGetValue(_group_id, out listData))
		{
			// Returns the stored list itself, or null for an unknown group.
			return listData;
		}

		return null;
	}

	/// <summary>
	/// Resolves which map to select. E.g. group 7 has map B saved: passing map A with selectGroup
	/// true returns B, while with selectGroup false A is saved as group 7's choice and returned.
	/// Without a saved map, the passed entry is saved and returned either way; null returns null.
	/// </summary>
	public DungeonData GetSelectedDugeonMapData(DungeonData dungeonData, bool selectGroup)
	{
		
		if( dungeonData != null)
		{
			DungeonData lastplayData = FindLastDungeonMapData(dungeonData);
			DungeonData firstdungeonData = GetFirstDungeonData(dungeonData.iGroupID);
			if (selectGroup && lastplayData != null)
			{
			}
			else
			{
				if (dungeonData != lastplayData)
				{
					SaveLastPlayDugeonMap(dungeonData);
					lastplayData = dungeonData;
				}
			}

			return lastplayData;
		}
		
		return dungeonData;
	}

	public DungeonData FindLastDungeonMapData(DungeonData dungeonData)
	{
		if (_dicSaveSelectMap.Count <= 0)
			return null;

		// dungeonData must not be null once the dictionary has entries, since its group ID is
		// read.
		if (_dicSaveSelectMap.ContainsKey(dungeonData.iGroupID) == true)
		{
			return _dicSaveSelectMap[dungeonData.iGroupID];
		}

		return null;
	}

	public bool SaveLastPlayDugeonMap(DungeonData dungeonData)
	{
		if (dungeonData == null)
			return false;

		if (_dicSaveSelectMap.ContainsKey(dungeonData.iGroupID) == false)
		{
			_dicSaveSelectMap.Add(dungeonData.iGroupID, dungeonData);
		}
		else
		{
			_dicSaveSelectMap[dungeonData.iGroupID] = dungeonData;
		}

		return true;
	}

	public override bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result)
	{
		// Any index above 2 is clamped to 2 and read from the boss mob script, e.g.
		// GetFieldIndex's 3 becomes boss field 2; indices up to 2 use the current map.
		if (_field_index > 2)
		{
			_field_index = 2;
			return Helper_BattleStage.FindFieldEnemyPosIndex(bossMapMobScript, _field_index, out _result);
		}
		return Helper_BattleStage.FindFieldEnemyPosIndex(curMapMobScript, _field_index, out _result);
	}

	public override int GetBattleEventGroupID(int _field_index)
	{
		if (_field_index > 2)
		{
			_field_index = 2;
			return Helper_BattleStage.GetBattleEventID(bossMapMobScript, _field_index);
		}
		return Helper_BattleStage.GetBattleEventID(curMapMobScript, _field_index);
	}

	public override int GetBossActorID()
	{
		// The boss map's mob script comes first, then the current map's, then 0.
		if(null != bossMapMobScript)
		{
			return bossMapMobScript.BossActor;
		}
		else
		{
			if (null != curMapMobScript)
				return curMapMobScript.BossActor;
		}

		return 0;
	}

	public override float GetBossActorScale()
	{
		if (null != bossMapMobScript)
		{
			return bossMapMobScript.BossScale;
		}
		else
		{
			if (null != curMapMobScript)
			{
				return curMapMobScript.BossScale;
			}
		}

		return 1.0f;
	}

	public int GetCurEnemyTeamCombatPower()
	{
		BattleActorDataGroup g = new BattleActorDataGroup();
		// Combat power of the boss field's enemies, or 0 when that lookup fails.
		if (Helper_BattleStage.FindFieldEnemyPosIndex(bossMapMobScript, 2, out g.actorList) == true)
		{
			return g.GetCombatPower();
		}

		return 0;
	}

	public bool IsSelectRaidOpenTime()
	{
		// The getter already hides expired selections, so this returns true only for a present,
		// unexpired map.
		if (selectDugeonData == null)
			return false;

		if (IsRaidDungeonEndTime(selectDugeonData.lEndTime) == false)
		{
			return true;
		}

		return false;
	}

	public bool IsValidBossMap()
	{
		return null != bossMapScript ? true : false;
	}

	public override int GetFieldIndex()
	{
		return 3;
	}

	public int GetBossFieldIndex()
	{
		// 보스는 BossCube를 사용한다.
		return 2;
	}

	public override void GetContinuePrice(out GDE_PriceType _price_type, out int _value)
	{
		_price_type = GDE_PriceType.Gem;
		_value = GameDB.ShopConst.SpecialDungeonContinue;
	}

	protected override bool IsAble_StartBattleCondition()
	{
		if (false == CheckLimitTime())
			return false;

		if (false == IsAble_NoOverflowInventory())
			return false;

		if (false == IsAble_CostStamina())
			return false;

		if (false == IsAble_TeamMemberCount())
			return false;

		return true;
	}

	private bool CheckLimitTime()
	{
		if (null == selectDugeonData)
		{
			// Fails at once; closing the message box runs Notify_OpenUI so the list is redrawn.
			ShowMsgBox_ExpiredMap(Notify_OpenUI);
			return false;
		}

		return true;
	}

	/// <summary>
	/// 던전 시각(endTime)은 서버의 유닉스 초(GameTime). -1 은 기한 없음.
	/// </summary>
	static long NowSecond { get { return GameTime.Time; } }

	bool IsRaidDungeonEndTime(long _end_time)
	{
		// Positive end times expire from that exact second; 0 and -1 never expire.
		return 0 < _end_time && _end_time <= NowSecond;
	}

	/// <summary>
	/// 지금 순환(curRotationID)의 던전들을 그룹별 목록으로 만든다.
	/// </summary>
	void InitDungeonDataList()
	{
		_dungeonDataDic.Clear();
		_rotationGroupIDList.Clear();

		GDS_SpecialDungeonRotation rotation = GameDataSheetManager.GetData<GDS_SpecialDungeonRotation>(_curRotationID);
		if (null == rotation)
			return;

		// Up to six groups in column order; non-positive and repeated IDs are skipped below.
		int[] groups = { rotation.Dungeon1, rotation.Dungeon2, rotation.Dungeon3, rotation.Dungeon4, rotation.Dungeon5, rotation.Dungeon6 };
		GDS_ClientReader.GDS_SpecialDungeonMgr reader = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_SpecialDungeonMgr>();
		for (int i = 0; i < groups.Length; ++i)
		{
			int groupID = groups[i];
			if (groupID <= 0 || _dungeonDataDic.ContainsKey(groupID))
				continue;

			List<DungeonData> list = new List<DungeonData>();
			// Without a reader, each group still gets an empty list.
			if (null != reader)
			{
				foreach (GDS_SpecialDungeon script in reader.DataList.Values)
				{
					if (null == script || script.GroupID != groupID)
						continue;

					GDS_Map map = GameDataSheetManager.GetData<GDS_Map>(script.Map1);
					// Entry stamina comes from the script's Map1 row, 0 when that row is missing.
					list.Add(new DungeonData(script, 0, 0, (null != map) ? map.EnterStamina : 0, script.InName));
				}
			}
			list.Sort((a, b) => a.eDiffType.CompareTo(b.eDiffType));

			_dungeonDataDic.Add(groupID, list);
			_rotationGroupIDList.Add(groupID);
		}
	}

	/// <summary>
	/// 기한이 지난 던전: 안내를 띄우고 닫으면 _on_close 를 부른다.
	/// </summary>
	void ShowMsgBox_ExpiredMap(Action _on_close)
	{
		SystemMessageManager.Instance.ShowMessageBox(LocalizeMgr.GetLocalizeString("msg_special_dungeon_expired"), string.Empty,
			_ok => { if (null != _on_close) _on_close(); });
	}

	/// <summary>
	/// 목록을 다시 그리도록 알린다.
	/// </summary>
	void Notify_OpenUI()
	{
		SetEventChangedSpecialList();
	}
}
