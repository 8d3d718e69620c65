/*
 * Keeps the player's arena (PVP) state from the server and turns server replies into cached lists
 * and static events that screens subscribe to. Init copies the season, grade and score fields from
 * the player's PVP data and works out when the next season begins; ResetSeason later moves the
 * season forward locally once that moment has passed. Each reply for matches, match info, rankings
 * or records refills a list or field and then raises its event. A battle ends in two steps:
 * RequestFinishBattle sends the result in the PVP network state, and Recv_FinishPVP records the
 * outcome, returns to the lobby state and calls DoFinishBattle.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;
/// <summary>
/// 아레나 타입 :
/// - PVP 배틀 시작 요청
/// - PVP 배틀 결과 요청
/// </summary>


public sealed class BattleHandle_Arena : BattleHandle {
	public static event System.Action eventResetSeason;
	public static event System.Action eventMyRanking;
	public static event System.Action<List<ArenaMatchListData>> eventMatchList;
	public static event System.Action<ArenaMatchListData, BattleActorDataGroup> eventSelectedMatchData;
	public static event System.Action<ArenaRecordListData, BattleActorDataGroup> eventSelectedRecordData;
	public static event System.Action<List<ArenaRankingListData>> eventTopRankingList;
	public static event System.Action<List<ArenaRecordListData>> eventRecordList;
	public static event System.Action<List<ArenaRankingListData>> eventPrevRankigList;

	public static event System.Action eventChangedSeasonRewardState;


	/// <summary>
	/// Passed as the delay to TryMyRankingRequest by TryPVPRankingInfo.
	/// </summary>
	const int REFRESH_DELAY_MINUTE_MY_RANK = 1;
	/// <summary>
	/// Recv_PVPRecordList trims recordList to this many entries, keeping the highest record
	/// serials.
	/// </summary>
	const int MAX_RECORD_LIST_COUNT = 10;

	public int playCount;
	public int winCount;
	public int seasonLastPlay;
	public int seasonLastPlayScore;
	public int seasonLastReward;
	public int gradeLast;
	public int rankLast;
	public bool isSeasonScoreReset;


	// 2020-09-23 [GDTWO-2394] - 현재 진행중인 시즌 ID
	public int seasonCurrent;
	// 2020-09-23 [GDTWO-2394] - 현재 진행중인 시즌의 매 종료 시간
	public long seasonFinish;
	public int seasonCycle;
	public int seasonDelay;
	// 랭킹 정보 갱신 시간
	public long rankerReset;
	// 랭킹 정보 갱신 주기(분 단위)
	public int rankerCycle;


	// 2020-09-17 [GDTWO-2381] - 등급 관련 정보
	public int curGrade;
	public int curScore;
	public int curRank;
	public int curRankRate;
	public int lastScore;
	public int lastRank;
	public int lastGrade;
	
	
	// 2020-09-17 [GDTWO-2381] - 시즌 종료 후 결과, 시즌 종료 후에 확인 가능
	public int bestSeason;
	public int bestGrade;
	public int bestScore;
	public int winningStreak;
	public int rewardHonorPoint;
	
	

	/// <summary>
	/// Set in Init and ResetSeason as seasonFinish plus seasonDelay minutes in TimeSpan ticks;
	/// IsResetSeason compares against it.
	/// </summary>
	long _nextSeasonStartTime;	// 다음 시즌이 시작될 시간(시즌 종료 시간 + 대기 시간)
	long _matchListRefreshTimeTick;	// 상대 목록을 갱신할 수 있는 시간
	long _refreshMyRankLastTimeTick;	// 내 랭킹 정보를 갱신할 수 있는 시간
	long _topRankRefreshTimeTick;	// 이전 시즌 랭킹을 가져올 수 있는 시간
	long _recordRefreshTimeTick;	// 대전 기록을 가져올 수 있는 시간

	/// <summary>
	/// Cleared by Init and set by TryPVPMatchList_First, so only the first call after Init sends a
	/// generate request.
	/// </summary>
	bool _isReqFirstMatchList;	// 최초 매치 리스트 요청(최초 응답 때까지 매치 리스트 요청에 대하여 로딩을 띄우지 않도록, 배틀 리스트의 미리보기 효과)


	readonly BattleUserAccountData _enemyAccountData = new BattleUserAccountData();
	readonly BattleActorDataGroup _enemyActorDataGroup = new BattleActorDataGroup();
	public readonly List<ArenaRankingListData> topRankingList = new List<ArenaRankingListData>();
	public readonly List<ArenaRecordListData> recordList = new List<ArenaRecordListData>();
	public readonly List<ArenaRankingListData> prevRankingList = new List<ArenaRankingListData>();

	/// <summary> 매칭 목록 </summary>
	public readonly List<ArenaMatchListData> matchList = new List<ArenaMatchListData>();
	/// <summary> 선택한 아레나에 대한 데이터 </summary>
	public readonly ArenaSelectedMatchData selectedMatchData = new ArenaSelectedMatchData();
	public override BattleTeamType battleTeamType { get { return BattleTeamType.SingleArena; } }


	public BattleHandle_Arena()
		: base(GDE_MapType.Arena)
	{
	}

	/// <summary>
	/// Clears recordList but not matchList; match data stays until the next match list reply or a
	/// season reset.
	/// </summary>
	public void Init(DefPlayerPVP _recv_data) {
		recordList.Clear();

		playCount = _recv_data.play;
		winCount = _recv_data.win;
		winningStreak = _recv_data.record;

		seasonLastPlay = _recv_data.seasonLast;
		seasonLastPlayScore = _recv_data.scoreLast;
		seasonLastReward = _recv_data.seasonReward;
		gradeLast = _recv_data.gradeLast;
		rankLast = _recv_data.rankLast;

		isSeasonScoreReset = _recv_data.isSeasonScoreReset;
		
		seasonCurrent = (int)_recv_data.seasonCurrent;	
		seasonFinish = _recv_data.seasonReset;
		seasonCycle = _recv_data.seasonCycle;
		seasonDelay = _recv_data.seasonDelay;
		
		rankerReset = _recv_data.rankerReset;
		rankerCycle = _recv_data.rankerCycle;

		curGrade = _recv_data.grade;
		// 2020-09-17 [GDTWO-2381] 
		curScore = _recv_data.score;

		bestGrade = _recv_data.gradeBest;
		bestScore = _recv_data.scoreBest;
		bestSeason = _recv_data.seasonBest;
		
		lastScore = _recv_data.scoreLast;
		lastGrade = _recv_data.gradeLast;

		// TimeSpan(0, seasonDelay, 0) means hours, minutes, seconds, so seasonDelay 30 adds 30 ×
		// 600,000,000 = 18,000,000,000 ticks.
		_nextSeasonStartTime = seasonFinish + new System.TimeSpan(0, seasonDelay ,0).Ticks;
		_isReqFirstMatchList = false;

		PushRegisterBattlePVPSeasonTime();
	}

	/// <summary>
	/// Does nothing until IsResetSeason reports the next season has begun; then it clears
	/// per-season stats and lists, raises eventResetSeason and asks for fresh ranking info.
	/// </summary>
	public void ResetSeason() {
		if (IsResetSeason()) {
			recordList.Clear();
			matchList.Clear();

			playCount = 0;
			winCount = 0;
			winningStreak = 0;
			
			lastGrade = curGrade = 0;
			curScore = curRank = curRankRate = 0;
			
			// Moves one season forward locally; seasonCycle is in days, so 7 adds 7 ×
			// 864,000,000,000 = 6,048,000,000,000 ticks to seasonFinish.
			seasonCurrent ++;
			seasonFinish += new System.TimeSpan(seasonCycle, 0, 0, 0).Ticks;
			_nextSeasonStartTime = seasonFinish + new System.TimeSpan(0, seasonDelay, 0).Ticks;

			// The refresh stamps are zeroed before TryPVPRankingInfo below reads
			// _refreshMyRankLastTimeTick.
			_refreshMyRankLastTimeTick = 0;
			_topRankRefreshTimeTick = 0;
			_recordRefreshTimeTick = 0;
			if (eventResetSeason != null)
				eventResetSeason();

			TryPVPRankingInfo();
		}
	}

	public override BattleUserAccountData GetEnemyUserAccountData() {
		return _enemyAccountData;
	}

	/// <summary>
	/// Only team index 0 has an enemy group; any other index returns null.
	/// </summary>
	public override BattleActorDataGroup GetEnemyActorGroup(int _team_index) {
		if (_team_index == 0)
			return _enemyActorDataGroup;

		return null;
	}

	protected override bool IsAble_StartBattleCondition() {
		if (CheckArenaSeason() == false)
			return false;

		if (IsAble_TeamMemberCount() == false)
			return false;

		return true;
	}

	public void Recv_FinishPVP(S2C_PlayPVPFinish _res) {
		playCount++;
		// lastGrade must take curGrade before the reply overwrites it, or the previous grade is
		// lost.
		lastGrade = curGrade;

		seasonCurrent = _res.season;
		curGrade = _res.grade;
		curRank = _res.rank;
		curRankRate = _res.rankRate;

		curScore = _res.score;
		lastRank = _res.rankLast;
		lastScore = _res.scoreLast;

		winningStreak = _res.record;

		BattleFinishType battleResult = (BattleFinishType)_res.playResult;
		if (battleResult == BattleFinishType.Win) {

			winCount++;
		}

		rewardHonorPoint = RewardProcessor.Find_Currency(_res.rewards, GDE_PriceType.HonorPoint);


		// A rival battle writes its result onto the matchList entry, a revenge battle onto the
		// recordList entry; either lookup may find nothing and is then skipped.
		if (this.selectedMatchData.matchType == PVPMatchType.Rival) {
			ArenaMatchListData curMatchData = this.GetCurMatchData();
			if (curMatchData != null) {
				curMatchData.playResult = battleResult;
			}
		}
		else if (this.selectedMatchData.matchType == PVPMatchType.Revenge) {
			ArenaRecordListData curMatchData = this.GetCurMatchRecordData();
			if (curMatchData != null)
				curMatchData.revengeResult = battleResult;
		}

		// The state goes back to the lobby before DoFinishBattle runs, undoing the switch made in
		// RequestFinishBattle.
		NetworkMgr.GetInstance().ChangeState(NetworkFSM_Lobby.Instance);
		DoFinishBattle(battleResult);
	}

	/// <summary>
	/// The arena's finish is its own request, sent in the PVP network state that allows it.
	/// </summary>
	protected override void RequestFinishBattle(BattleFinishType _finish_type) {
		// The finish request is sent only after the switch into the PVP network state.
		NetworkMgr.GetInstance().ChangeState(NetworkFSM_PVP.Instance);
		C2S_PlayPVPFinish req = new C2S_PlayPVPFinish();
		req.playResult = (int)_finish_type;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// Returns true only on the first call after Init; later calls send nothing.
	/// </summary>
	public bool TryPVPMatchList_First() {
		if (_isReqFirstMatchList == false) {
			_isReqFirstMatchList = true;
			TryPVPMatchList(ProtoDefine.GameProtocol.ListRefreshType.generate);
			return true;
		}
		return false;
	}

	public bool TryPVPMatchList_Auto() {
		// Asks for the next list only when no entry in matchList is still valid for battle, which
		// includes an empty list.
		if (IsDoneBattle_MatchList() == false)
			return false;

		TryPVPMatchList(ProtoDefine.GameProtocol.ListRefreshType.next);
		return false;
	}

	
	public void Recv_PVPMatchList(S2C_PVPMatchList _res) {
		// The season mismatch below is only logged, and only in debug builds; the reply is still
		// applied.
		_matchListRefreshTimeTick = _res.matchRefreshTime;
		if (this.seasonCurrent != _res.matchSeason && Debug.isDebugBuild) { 
			Debug.LogError("invalid season");
		}

		if (_res.isRecordReset)
		{
			winningStreak = 0;   
		}

		// The list is replaced, not merged, and null entries from the server are dropped.
		matchList.Clear();
		if (_res.matches != null) {
			for (int i = 0, iend = _res.matches.Count; i < iend; ++i) {
				if (_res.matches[i] != null)
					matchList.Add(new ArenaMatchListData(_res.matches[i]));
			}
		}

		if (eventMatchList != null) {
			eventMatchList(matchList);
		}
	}

	/***
	 *  @name 선택한 아레나에 대한 정보 요청 처리
	 *  @param 패킷
	 */
	public void Recv_PVPMatchInfo(S2C_PVPMatchInfo _res) {
		// The enemy account and team are loaded before branching, so they are filled even when the
		// match type is neither Rival nor Record.
		this._enemyAccountData.InitData(_res.enemy);
		this._enemyActorDataGroup.InitData(0, _res.enemy);

		
		if (_res.matchType == (int)PVPMatchType.Rival) {
			// FindMatchData returns null when the uid is not in matchList, and that null is passed
			// to Init and to the event.
			ArenaMatchListData match_data = this.FindMatchData(_res.matchListUid);
			this.selectedMatchData.Init(match_data);

			if (eventSelectedMatchData != null)
				eventSelectedMatchData(match_data, _enemyActorDataGroup);
		}
		else if (_res.matchType == (int)PVPMatchType.Record) {
			ArenaRecordListData record_data = this.FindMatchRecordData(_res.matchListUid);
			this.selectedMatchData.Init(record_data);

			if (eventSelectedRecordData != null)
				eventSelectedRecordData(record_data, _enemyActorDataGroup);
		}
	}



	public void Recv_PVPRankingInfo(S2C_PVPRankingInfo _res) {
		this.curScore = _res.score;
		this.curGrade = _res.grade;
		this.curRank = _res.rank;
		this.curRankRate = _res.rankRate;

		this.seasonLastPlay = _res.seasonLast;
		this.gradeLast = _res.gradeLast;
		this.rankLast = _res.rankLast;


		if (eventMyRanking != null)
			eventMyRanking();
	}



	public void Recv_PVPRankingList(ArenaSeasonType _type, List<DefPVPRank> _listPVPRank) {
		// An unknown season type gives no list, so nothing is cleared and no event is raised.
		List<ArenaRankingListData> listDestData = this.GetRankList(_type);
		if(listDestData != null) {
			listDestData.Clear();

			List<DefPVPRank> rankList = _listPVPRank;
			if(rankList != null) {				
				for(int i = 0, iend = rankList.Count; i < iend; ++i) {
					DefPVPRank defPVPRank = rankList[i];
					if(defPVPRank != null) {
						ArenaRankingListData data = new ArenaRankingListData();
						data.SetData(defPVPRank, OtherPlayerLobbyType.Arena);
						listDestData.Add(data);
					}
				}
			}
			
			// Current rankings fill topRankingList and previous ones prevRankingList; each raises
			// its own event.
			if(_type == ArenaSeasonType.Current) {
				if (eventTopRankingList != null)
					eventTopRankingList(topRankingList);
			} else if(_type == ArenaSeasonType.Previous) {
				if (eventPrevRankigList != null)
					eventPrevRankigList(prevRankingList);
			}
		}
	}

	public void Recv_PVPRecordList(S2C_PVPHistoryList _res) {
		// New history entries are appended to the existing records, then sorted by serial, highest
		// first, and cut to MAX_RECORD_LIST_COUNT; for example 8 kept plus 5 new gives 13, and the
		// 3 with the lowest serials are removed.
		if (_res.historys != null) {
			int Count = _res.historys.Count;
			if (Count > 0) {
				for (int i = 0; i < Count; i++) {
					DefPVPHistoryInfo info = _res.historys[i];
					ArenaRecordListData tempdata = new ArenaRecordListData();
					// The loop index i is the first argument to InitData, so the value it receives
					// restarts at 0 on every reply.
					tempdata.InitData(i, info, this.fixedMapType);
					this.recordList.Add(tempdata);
				}
				recordList.Sort(delegate(ArenaRecordListData x, ArenaRecordListData y) {
					return y.recordSerialID.CompareTo(x.recordSerialID);
				} );

				int Count2 = this.recordList.Count;
				if (Count2 > MAX_RECORD_LIST_COUNT) {
					int remove = Count2 - MAX_RECORD_LIST_COUNT;
					this.recordList.RemoveRange(MAX_RECORD_LIST_COUNT, remove);
				}
			}
		}

		// Raised even when the reply has no histories, so listeners still receive the current
		// list.
		if (eventRecordList != null)
			eventRecordList(recordList);
	}

	
	public ArenaMatchListData GetCurMatchData() {
		if (this.selectedMatchData.matchType == PVPMatchType.Rival)
			return this.FindMatchData(this.selectedMatchData.matchSerial);

		return null;
	}
	public ArenaMatchListData FindMatchData(ulong _match_list_serial) {
		if (this.matchList != null) {
			for (int i = 0, iend = this.matchList.Count; i < iend; ++i) {
				if (this.matchList[i].matchSerial == _match_list_serial)
					return this.matchList[i];
			}
		}

		return null;
	}
	public ArenaRecordListData GetCurMatchRecordData() {
		if (this.selectedMatchData.matchType == PVPMatchType.Revenge)
			return this.FindMatchRecordData(this.selectedMatchData.matchSerial);

		return null;
	}
	public ArenaRecordListData FindMatchRecordData(ulong _record_serial) {
		if (this.recordList != null) {
			for (int i = 0, iend = this.recordList.Count; i < iend; ++i) {
				if (this.recordList[i].recordSerialID == _record_serial)
					return this.recordList[i];
			}
		}

		return null;
	}


	public bool IsValidSeasonReward() {
		// True only when the last season played is the one right before the current one, the
		// current season is still playable, and its reward has not been taken; for example current
		// 5, last played 4, last reward 3 gives true.
		if (this.seasonLastPlay == seasonCurrent - 1 && IsPlayable())
			return (seasonLastReward < seasonLastPlay);
		
		return false;
	}

	
	/// <summary>
	/// Returns true when no entry reports IsValidBattle, which includes an empty list.
	/// </summary>
	private bool IsDoneBattle_MatchList() {
		for (int i = 0, iend = this.matchList.Count; i < iend; ++i) {
			if (this.matchList[i].IsValidBattle())
				return false;
		}
		return true;
	}

	public List<ArenaRankingListData> GetRankList(ArenaSeasonType _type) {
		switch(_type) {
			case ArenaSeasonType.Current:
			return topRankingList;
			case ArenaSeasonType.Previous:
			return prevRankingList;
			default:
			break;
		}

		return null;
	}


	/// <summary>
	/// Only a confirmed message box sends the reset request.
	/// </summary>
	void OnMsgBoxEvent_ResetMatchList_Free(bool _is_ok) {
		if (_is_ok) {
			TryPVPMatchList(ProtoDefine.GameProtocol.ListRefreshType.reset);
		}
	}

	void PushRegisterBattlePVPSeasonTime() {
		// The remaining tick count is turned into whole seconds for the push timer.
		long limitTimeTick = GetSeasonLimitTimeTick();
		System.TimeSpan timeSpan = new System.TimeSpan(limitTimeTick);
		int limit = (int)timeSpan.TotalSeconds;

		// 시즌 종료 2시간 전
		if (limit >= 7200) {
			limit = limit - 7200;
			RegisterPVPEvnetPush(limit);
		}
	}

	void RegisterPVPEvnetPush(int Timer) {
		LocalPush push = new LocalPush(Timer, LocalPush.PushStateType.Bar, PushType.pvpevent, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "app");
		HiveSDKMgr.Instance.Call_LocalPushRegister(push);
	}

	/// <summary>
	/// 시즌 중(종료 전)일 때만 대전할 수 있다.
	/// </summary>
	public bool IsPlayable()
	{
		// Whether seasonFinish still lies ahead is decided by IsSeasonPlayable.
		return IsSeasonPlayable(seasonFinish);
	}

	bool IsResetSeason()
	{
		return IsNextSeasonStarted(_nextSeasonStartTime);
	}

	public long GetSeasonLimitTimeTick()
	{
		return GetSeasonRemainTick(seasonFinish);
	}

	/// <summary>
	/// 내 랭킹 요청. 한 번 요청하면 REFRESH_DELAY_MINUTE_MY_RANK 분 동안은 다시 요청하지 않는다.
	/// </summary>
	public bool TryPVPRankingInfo()
	{
		return TryMyRankingRequest(ref _refreshMyRankLastTimeTick, REFRESH_DELAY_MINUTE_MY_RANK, new ProtoDefine.GameProtocol.C2S_PVPRankingInfo());
	}

	/// <summary>
	/// 시즌 중이 아니면 대전을 시작하지 않는다.
	/// </summary>
	bool CheckArenaSeason()
	{
		return IsPlayable();
	}

	/// <summary>
	/// The refresh type is sent as its integer value; generate, next and reset are the types used
	/// here.
	/// </summary>
	void TryPVPMatchList(ProtoDefine.GameProtocol.ListRefreshType _type)
	{
		ProtoDefine.GameProtocol.C2S_PVPMatchList req = new ProtoDefine.GameProtocol.C2S_PVPMatchList();
		req.refreshType = (int)_type;
		NetworkMgr.GetInstance().Request(req);
	}
}
