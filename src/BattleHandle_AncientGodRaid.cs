using UnityEngine;
using System.Collections.Generic;
using GDefine = GDS_ClientDefine.GDS_Map;
using GMobInfo = GDS_ClientDefine.GDS_MapMobInfo;
using ProtoDefine.GameProtocol;

/*
	고대신
*/

public class BattleHandle_AncientGodRaid : BattleHandle {
	/// <summary>
	/// Raised when a non-null group becomes selected; setting the group to null raises nothing.
	/// </summary>
	public static event System.Action<DungeonData> eventSelectedSpecialDungeonGroup;
	public static event System.Action<DungeonData> eventSelectedSpecialDungeonMap;
	public static event System.Action eventChangedSpecialList;
	public static event System.Action eventChangedRotationID;

	
	
	private int _combatScriptID;
	private bool _RefreshWait;


	private int _curRotationID;

	private DungeonData _selectDungeonGroupData;
	private DungeonData _selectDungeonData;						// 하위 던전 데이터... 오픈이 된 던전 그룹 중에 선택된 맵입니다.
	private readonly Dictionary<int, List<DungeonData>> _dungeonDataDic;	// 던전 그룹 ID, 해당 던전 정보 (첫 번째에 대표 던전정보가 저장)
	private Dictionary<int, DungeonData> _dicSaveSelectMap;			// 던전 그룹 ID, 해당 던전 정보
	private List<DungeonData> _tempShortingList; 					// 고대신 소멸되는 시간 순서대로 정렬

	public BattleHandle_AncientGodRaid() : base(GDE_MapType.AncientGodRaid) {
		_dungeonDataDic = new Dictionary<int, List<DungeonData>>();
		_dicSaveSelectMap = new Dictionary<int, DungeonData>();
		_tempShortingList = new List<DungeonData>();
		InitDungeonDataList();
	}

	public GDefine bossMapScript { get; private set; }
	public GMobInfo bossMapMobScript { get; private set; }
	public bool GetRefreshWait { get { return _RefreshWait; } }

	public int shortestTime { get; set; }


	// 서버에서 기본값으로 쓰기 때문에
	public int curRotationID {
		get { return _curRotationID; }
		set {
			if (_curRotationID != value) {
				_curRotationID = value;
				if (eventChangedRotationID != null)
					eventChangedRotationID();
			}
		}
	}

	public DungeonData selectDugeonGroup {
		// An expired selection reads as null without clearing the field, so the stored value comes
		// back if its times are later reset.
		get {
			//- [GTWO-1462] 선택된 던전의 진입 시간이 지난 상태라면 초기화 되도록
			if (_selectDungeonGroupData != null && IsRaidDungeonEndTime(_selectDungeonGroupData.lStartTime, _selectDungeonGroupData.lEndTime))
				return null;

			return _selectDungeonGroupData;
		}
		set {
			if (_selectDungeonGroupData == value)
				return;

			_selectDungeonGroupData = value;
			// Group selection resolves to the last map saved for that group, so returning to a
			// group restores the previous map instead of the first one.
			selectDugeonData = GetSelectedDugeonMapData(value, true);

			if (_selectDungeonGroupData != null && eventSelectedSpecialDungeonGroup != null)
				eventSelectedSpecialDungeonGroup(value);
		}
	}
	public DungeonData selectDugeonData {
		get {
			//- [GTWO-1462] 선택된 던전의 진입 시간이 지난 상태라면 초기화 되도록
			if (_selectDungeonData != null && IsRaidDungeonEndTime(_selectDungeonData.lStartTime, _selectDungeonData.lEndTime))
				return null;
				
			return _selectDungeonData;
		}
		set {
			// The setter stores the resolved map, not necessarily the value passed in; with
			// selectGroup false, a different map is first saved as the group's last map.
			_selectDungeonData = GetSelectedDugeonMapData(value, false);
			// SetMap runs on the passed value even if the getter would return null for it because
			// its entry window has closed.
			if (value != null)
				SetMap(value.iMapID);

			if (_selectDungeonData != null && eventSelectedSpecialDungeonMap != null)
				eventSelectedSpecialDungeonMap(value);
		}
	}


	public void SetEventChangedSpecialList() {
		if (eventChangedSpecialList != null)
			eventChangedSpecialList();

		// The wait flag is cleared only after listeners have refreshed from the new list.
		_RefreshWait = false;
	}

	// 서버에서 처음 내려주는 times, 서버에서 내부적으로 시간을 다 계산
	public void InitEndTimeList(DefAncientGodRaidActiveInfo _dungeon_expire) {
		if (_dungeon_expire != null) {
			long newStartTime = _dungeon_expire.startTime;
			long newEndTime = _dungeon_expire.endTime;
			SetTime(_dungeon_expire.groupId, newStartTime, newEndTime);
		}
	}

	// 시간값을 세팅해준다
	void SetTime(int groupID, long startTime, long endTime) {
		List<DungeonData> dungeonList;
		// Every map in the group shares the group's window; an unknown group id is ignored.
		if(_dungeonDataDic.TryGetValue(groupID, out dungeonList)) {
			int dungeonCount = dungeonList.Count;
			for (int i = 0; i < dungeonCount; ++i) {
				dungeonList[i].lStartTime = startTime;
				dungeonList[i].lEndTime = endTime;
			}
		}
	}

	// 가장 마지막에 소멸되는 고대신 던전 데이터 찾는다
	public DungeonData GetOpenTimeAncientDungeonData() {
		if (_dungeonDataDic == null || _dungeonDataDic.Count <= 0)
			return null;

		// The list is reused between calls; it must be created before this runs, because Add below
		// assumes it is non-null.
		if (_tempShortingList != null && _tempShortingList.Count > 0)
			_tempShortingList.Clear();

		// 1. 순서대로 리스트에 넣는다
		foreach (List<DungeonData> dungeonList in _dungeonDataDic.Values) {
			if (dungeonList == null) continue;

			// Index 0 holds the group's representative map, and an end time of zero marks a group
			// that has no window yet.
			if (dungeonList[0].lEndTime == 0L) continue;

			_tempShortingList.Add(dungeonList[0]);
		}
		
		//2. 정렬
		if ( _tempShortingList.Count > 0) {
			// The result is whatever sorts first under HeroDungeonData_Time.
			_tempShortingList.Sort(new HeroDungeonData_Time());
			return _tempShortingList[0];
		}
		return null;
	}

	public bool IsEnterLv() {
		return Helper_Account.IsUnlockLevel(GDE_MapType.AncientGodRaid);
	}

	// 현재 오픈이된 던전 리스트 중 하나라도 오픈된게 있는가
	public bool IsExistOpenedDugeon() {
		if(_dungeonDataDic == null || _dungeonDataDic.Count <= 0)
			return false;

		foreach (List<DungeonData> dungeonList in _dungeonDataDic.Values) {	// 던전 그룹별 리스트 참조
			for (int i = 0; i < dungeonList.Count; i++) {	// 던전 그룹에 속해 있는 던전 갯수 만큼 
				DungeonData data = dungeonList[i];
				if (data == null) continue;

				// Maps with no start or end time received are skipped rather than treated as open.
				if(data.lStartTime <= 0 || data.lEndTime <= 0)
					continue;
					
				if (!IsDungeonEndTime(data.lStartTime, data.lEndTime))
					return true;
			}
		}

		return false;
	}
	
	

	// 현재 선택한 영웅보다 던전 그룹이 오픈이 되었는지 체크
	public bool IsSelectDugeonOpened() {
		if (selectDugeonData == null)
			return false;

		if (IsDungeonEndTime(selectDugeonData.lStartTime, selectDugeonData.lEndTime))
			return false;

		return true;
	}

	
	// 던전 그룹에서 대표 던전 리턴
	public DungeonData GetFirstDungeonData(int groupID) {
		List<DungeonData> data;
		if(_dungeonDataDic.TryGetValue(groupID, out data) && data.Count > 0) {
			return data[0];
		}

		return null;
	}

	
	// 해당 그룹에 속한 맵들 리턴
	public List<DungeonData> FindDungeonMapList(int _group_id) {
		List<DungeonData> data;
		if(_dungeonDataDic.TryGetValue(_group_id, out data)) {
			return data;
		}

		return null;
	}


	/// <summary>
	/// With selectGroup true, a saved last map wins. Otherwise, or when nothing is saved, the given
	/// map becomes the saved map and is returned. Null input returns null.
	/// </summary>
	public DungeonData GetSelectedDugeonMapData(DungeonData dungeonData, bool selectGroup) {
		if(dungeonData != null) {
			DungeonData lastDungeonData = FindLastDungeonMapData(dungeonData);
			DungeonData firstDungeonData = GetFirstDungeonData(dungeonData.iGroupID);

			if(!selectGroup || null == lastDungeonData) {
				//- 맵을 선택했을 때 이전 맵과 다르면 바꿔진거 그대로
				//- 영웅은 선택한 순간 제일 앞 맵으로 안간다 맵을 선택했을 때만 변경된다. 이렇게 하면 ui갱신은 한번에 되는 것을 응용
				if(dungeonData != lastDungeonData) {
					SaveLastPlayDugeonMap(dungeonData);
					lastDungeonData = dungeonData;
				}
			}
				
			return lastDungeonData;
		}

		return dungeonData;
	}

	// 마지막 맵 저장된 정보 찾기
	public DungeonData FindLastDungeonMapData(DungeonData dungeonData) {
		// dungeonData must be non-null; its group id is read without a check.
		if (_dicSaveSelectMap.Count <= 0)
			return null;
			
		if (_dicSaveSelectMap.ContainsKey(dungeonData.iGroupID))
			return _dicSaveSelectMap[dungeonData.iGroupID];

		return null;
	}
	
	// 마지막 맵 저장
	public bool SaveLastPlayDugeonMap(DungeonData dungeonData) {
		if (dungeonData == null)
			return false;
			
		// Keeps one saved map per group id, overwriting any earlier choice.
		if (!_dicSaveSelectMap.ContainsKey(dungeonData.iGroupID))
			_dicSaveSelectMap.Add(dungeonData.iGroupID, dungeonData);
		else
			_dicSaveSelectMap[dungeonData.iGroupID] = dungeonData;
			
		return true;
	}

	
	public override bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result) {
		// Field 2 is passed regardless of _field_index; this mode reads one fixed field.
		return Helper_BattleStage.FindFieldEnemyPosIndex(this.curMapMobScript, 2, out _result);
	}

	public override int GetBattleEventGroupID(int _field_index) {
		return Helper_BattleStage.GetBattleEventID(this.curMapMobScript, 2);
	}
	//- 2020. 09. 24 [GDTWO-2391]
	public override int GetBossActorID() {
		// The boss map's script takes priority over the current map's, falling back to actor id 0
		// or scale 1.
		if(bossMapMobScript != null)
			return bossMapMobScript.BossActor;

		if(curMapMobScript != null)
			return curMapMobScript.BossActor;

		return 0;
	}
	
	public override float GetBossActorScale() {
		if(bossMapMobScript != null)
			return bossMapMobScript.BossScale;

		if(curMapMobScript != null)
			return curMapMobScript.BossScale;

		return 1f;
	}

	public int GetCurEnemyTeamCombatPower() {
		BattleActorDataGroup actor_data = new BattleActorDataGroup();

		// Returns 0 when no enemies are found for the boss map, including when bossMapMobScript is
		// unset.
		if (Helper_BattleStage.FindFieldEnemyPosIndex(bossMapMobScript, 2, out actor_data.actorList)) {
			return actor_data.GetCombatPower();
		}
		return 0;
	}
	
	public bool IsValidBossMap() { 
		return (null == bossMapScript) ? false : true;
	}

	public override void GetContinuePrice(out GDE_PriceType _price_type, out int _value) {
		_price_type = GDE_PriceType.Gem;
		_value = GameDB.ShopConst.SpecialDungeonContinue;
	}


	protected override bool IsAble_StartBattleCondition() {
		if (CheckLimitTime() == false)
			return false;

		if (IsAble_NoOverflowInventory() == false)
			return false;

		if (IsAble_CostStamina() == false)
			return false;

		if (IsAble_TeamMemberCount() == false)
			return false;

		return true;
	}

	bool CheckLimitTime() {
		// A null here also covers a selected map whose window has closed, since the getter hides
		// it.
		if (selectDugeonData == null)
		{
			ShowMsgBox_ExpiredMap(Notify_OpenUI);
			return false;
		}
		return true;
	}

	/// <summary>
	/// 고대신 던전 시트의 던전들을 그룹별 목록으로 만든다 (난이도 순, 첫 번째가 대표 던전). 입장 기간은 서버가 준다.
	/// </summary>
	void InitDungeonDataList() {
		foreach (GDS_ClientDefine.GDS_AncientGodRaid script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AncientGodRaidMgr>().DataList.Values) {
			List<DungeonData> list;
			if (!_dungeonDataDic.TryGetValue(script.GroupID, out list)) {
				list = new List<DungeonData>();
				_dungeonDataDic.Add(script.GroupID, list);
			}
			GDefine map = GameDataSheetManager.GetData<GDefine>(script.MapID);
			list.Add(new DungeonData(script, 0, 0, 0, (null != map) ? map.EnterStamina : 0, script.InName));
		}
		foreach (List<DungeonData> list in _dungeonDataDic.Values)
			list.Sort((a, b) => a.eDiffType.CompareTo(b.eDiffType));
	}

	/// <summary>
	/// 던전의 입장 기간(시작~끝, 서버의 유닉스 초 GameTime). 기간 밖이면 true.
	/// </summary>
	static long NowSecond { get { return GameTime.Time; } }

	bool IsDungeonEndTime(long _start_time, long _end_time) {
		long now = NowSecond;
		return now < _start_time || (0 < _end_time && _end_time <= now);
	}

	/// <summary>
	/// 선택한 던전이 입장 기간을 벗어났는가. 시간을 아직 받지 못한 던전(0)은 벗어나지 않은 것으로 본다.
	/// </summary>
	bool IsRaidDungeonEndTime(long _start_time, long _end_time) {
		if (_start_time <= 0 && _end_time <= 0)
			return false;
		return IsDungeonEndTime(_start_time, _end_time);
	}

	/// <summary>
	/// 기간이 지난 던전: 안내를 띄우고 닫으면 _on_close 를 부른다.
	/// </summary>
	void ShowMsgBox_ExpiredMap(System.Action _on_close) {
		SystemMessageManager.Instance.ShowMessageBox(LocalizeMgr.GetLocalizeString("msg_ancient_dungeon_expired"), string.Empty,
			_ok => { if (null != _on_close) _on_close(); });
	}

	/// <summary>
	/// 목록을 다시 그리도록 알린다.
	/// </summary>
	void Notify_OpenUI() {
		SetEventChangedSpecialList();
	}
}
