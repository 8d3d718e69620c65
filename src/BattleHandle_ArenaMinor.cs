/*
 * Keeps the client-side state of the minor arena: season timing, the player's score, grade and
 * rank, the opponent list, the ranking lists, the fight history and the chosen opponent. Init
 * seeds everything from the login record and schedules a local push. Each Recv_ handler copies a
 * server reply into fields or lists and then raises a static event carrying the live list, while
 * the Try methods send the matching requests. A fight is chosen through Recv_PVPMatchInfo, which
 * fills the enemy data and selectedMatchData. It ends through RequestFinishBattle and
 * Recv_FinishPVP, which write the result back onto the chosen list entry, and ResetSeason rolls
 * the season forward locally once the next start time has passed.
 */
using System;
using System.Collections.Generic;
using DefPVPRank = ProtoDefine.GameProtocol.DefPVPRank;
using PVPMatchType = ProtoDefine.GameProtocol.PVPMatchType;
using DefPVPHistoryInfo = ProtoDefine.GameProtocol.DefPVPHistoryInfo;
using DefPlayerPVP = ProtoDefine.GameProtocol.DefPlayerPVP;
using DefHeroState = ProtoDefine.GameProtocol.DefHeroState;
using S2C_PVMMatchInfo = ProtoDefine.GameProtocol.S2C_PVMMatchInfo;
using S2C_PVMMatchList = ProtoDefine.GameProtocol.S2C_PVMMatchList;
using S2C_PVMRankingInfo = ProtoDefine.GameProtocol.S2C_PVMRankingInfo;
using S2C_PVMHistoryList = ProtoDefine.GameProtocol.S2C_PVMHistoryList;
using ListRefreshType = ProtoDefine.GameProtocol.ListRefreshType;
using S2C_PlayPVMFinish = ProtoDefine.GameProtocol.S2C_PlayPVMFinish;

public partial class BattleHandle_ArenaMinor : BattleHandle
{
    /// <summary>
    /// Minutes TryPVMRankingInfo waits before it sends another ranking request.
    /// </summary>
    private const int REFRESH_DELAY_MINUTE_MY_RANK = 1;
    /// <summary>
    /// Upper bound on recordList after each history reply; entries with lower serials beyond it are
    /// dropped.
    /// </summary>
    private const int MAX_RECORD_LIST_COUNT = 10;

    //-------------------------------------------------
    public int playCount;				// 참여 횟수
	public int winCount;				// 승리 횟수
    public int seasonLastPlay;          // 지난 시즌 참여 횟수
	public int seasonLastPlayScore;		// seasonLastPlay시즌의 마지막 점수
	public int seasonLastReward;		// 지난 시즌 보상 받은 횟수
	public int gradeLast;				// 지난 시즌 종료시 랭크
	public int rankLast;				// 지난 시즌 종료시 순위
	public bool isSeasonScoreReset;			// 시즌 이용점수가 리셋됬는지
	public int seasonCurrent;			// 현재 시즌 (몇 번째 시즌)
	public long seasonFinish;		    // 시즌 종료일(초단위)
    public int seasonCycle;             // 시즌 주기
    public int seasonDelay;             // 시즌 딜레이
	public long rankerReset;		    // 매치 리스트 갱신 시간
	public int rankerCycle;			    // 매치 리스트 갱신 주기
	public int curGrade;				// 현재 등급
	public int curScore;				// 시즌 점수
	public int curRank;				    // 현재 순위
	public int curRankRate;				// 현재 순위 %
	public int lastScore;				// 직전게임 획득 점수
	public int lastRank;				// 직전게임 획득 등수
	/// <summary>
	/// Recv_FinishPVP copies curGrade here before overwriting it, so after a fight this holds the
	/// grade from before the latest result; Init seeds it from gradeLast.
	/// </summary>
	public int lastGrade;				// 직전게임 결과 후 등급
	public int bestSeason;				// 최고 등급 달성 시즌
	public int bestGrade;				// 최고 등급
	public int bestScore;				// 최고 시즌 요인
	public int winningStreak;			// 연승 수
	public int rewardHonorPoint;		// 명예 포인트 지급(not session)

    // 적 정보
    private readonly BattleUserAccountData _enemyAccountData = new BattleUserAccountData();
    private readonly BattleActorDataGroup _enemyActorDataGroup = new BattleActorDataGroup();

    /// <summary>
    /// These lists are readonly references handed to event listeners, so the handlers refill them
    /// in place with Clear and Add rather than replacing them.
    /// </summary>
    public readonly List<ArenaRankingListData> topRankingList = new List<ArenaRankingListData>();
    public readonly List<ArenaRecordListData> recordList = new List<ArenaRecordListData>();
    public readonly List<ArenaRankingListData> prevRankingList = new List<ArenaRankingListData>();
    public readonly List<ArenaMatchListData> matchList = new List<ArenaMatchListData>();
    /// <summary>
    /// Set by the last Recv_PVPMatchInfo; its matchType and matchSerial decide which list entry
    /// Recv_FinishPVP updates.
    /// </summary>
    public readonly ArenaSelectedMatchData selectedMatchData = new ArenaSelectedMatchData();

    /// <summary>
    /// Time after which ResetSeason advances the season: seasonFinish plus seasonDelay minutes,
    /// added as TimeSpan ticks.
    /// </summary>
    private long _nextSeasonStartTime;
	//---------------------------------------------

    // 상대방 찾기 시간 관리.
    private long _matchListRefreshTimeTick;           // 매치 리스트 갱신시간

    private long _refreshMyRankLastTimeTick;          // 내 랭킹 갱신
    private long _topRankRefreshTimeTick;             // 현재 시즌 랭킹 갱신
    private long _recordRefreshTimeTick;              // 기록 갱신
    /// <summary>
    /// Guards TryPVPMatchList_First so the First refresh is sent once per Init.
    /// </summary>
    private bool _isReqFirstMatchList;                       // 첫 매치 리스트? 응.

    //---------------------------------------------
    public static event System.Action eventResetSeason;
    public static event System.Action eventMyRanking;
    public static event System.Action<List<ArenaMatchListData>> eventMatchList;
    public static event System.Action<ArenaMatchListData, BattleActorDataGroup> eventSelectedMatchData;
    public static event System.Action<ArenaRecordListData, BattleActorDataGroup> eventSelectedRecordData;
    public static event System.Action<List<ArenaRankingListData>> eventTopRankingList;
    public static event System.Action<List<ArenaRecordListData>> eventRecordList;
    public static event System.Action eventChangedSeasonRewardState;
    public override BattleTeamType battleTeamType { get { return BattleTeamType.SingleArenaMinor; } }
    
    public BattleHandle_ArenaMinor()
        : base(GDE_MapType.ArenaMinor)
    {
    }

    /// <summary>
    /// Copies the login PVP record into fields, clears history and re-arms the first match list
    /// request; scoreLast feeds both seasonLastPlayScore and lastScore, and gradeLast feeds both
    /// gradeLast and lastGrade.
    /// </summary>
    public void Init(DefPlayerPVP _recv_data)
    {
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
        curScore = _recv_data.score;
        bestGrade = _recv_data.gradeBest;
        bestScore = _recv_data.scoreBest;
        bestSeason = _recv_data.seasonBest;
        lastScore = _recv_data.scoreLast;
        lastGrade = _recv_data.gradeLast;

        // Example: seasonDelay 30 adds 30 minutes, 18,000,000,000 ticks, so the next season counts
        // as started half an hour after seasonFinish.
        _nextSeasonStartTime = seasonFinish + TimeSpan.FromMinutes(seasonDelay).Ticks;

        _isReqFirstMatchList = false;
        // Must come after seasonFinish is set, because the push delay is taken from the remaining
        // season time.
        PushRegisterBattlePVPSeasonTime();
    }

	/// <summary>
	/// Does nothing until the next season start has passed; then it clears the season's lists and
	/// counters locally, moves seasonFinish ahead one cycle and asks for the new ranking, and later
	/// calls wait for the newly computed start time.
	/// </summary>
	public void ResetSeason()
	{
        if(IsResetSeason())
        {
            // 시즌 리셋 Check!!!
			recordList.Clear();
            matchList.Clear();

            // 경기 횟수, 승수, 연승 수는 초기화.
            playCount = 0;
            winCount = 0;
            winningStreak = 0;

			lastGrade = curGrade = 0;
            curScore = curRank = curRankRate = 0;
            ++seasonCurrent;
            // seasonCycle counts days: a cycle of 7 adds 6,048,000,000,000 ticks, and the next
            // start time is then recomputed from the new finish.
            seasonFinish += TimeSpan.FromDays(seasonCycle).Ticks;
            _nextSeasonStartTime = seasonFinish + TimeSpan.FromMinutes(seasonDelay).Ticks;
            
            // Zeroing the last-request times lets the following ranking, top-rank and record
            // refreshes go out at once instead of waiting out their delay.
            _refreshMyRankLastTimeTick = 0;
            _topRankRefreshTimeTick = 0;
            _recordRefreshTimeTick = 0;

			if(eventResetSeason != null)
				eventResetSeason();
                
            // Sent after listeners have seen the cleared state; the reply arrives through
            // Recv_PVPRankingInfo.
            TryPVMRankingInfo();
        }
    }

    //---------------------------------------------
    // method.
    //---------------------------------------------
    public override BattleUserAccountData GetEnemyUserAccountData()
    {
        return _enemyAccountData;
    }

    /// <summary>
    /// Only one enemy team exists here; any index other than 0 gets null.
    /// </summary>
    public override BattleActorDataGroup GetEnemyActorGroup(int _team_index)
    {
        if (_team_index == 0)
            return _enemyActorDataGroup;
        return null;
    }

    /// <summary>
    /// Starting a fight needs an open season and a valid team size, and the season check runs
    /// first.
    /// </summary>
    protected override bool IsAble_StartBattleCondition()
    {
        if (false == CheckArenaSeason())
            return false;

        if (!IsAble_TeamMemberCount())
            return false;

        return true;
    }

    /// <summary>
    /// Applies the server's fight result to the play and win counts, grade, rank, scores, streak
    /// and honor points, then marks the chosen opponent entry and finishes the battle.
    /// </summary>
    public void Recv_FinishPVP(S2C_PlayPVMFinish _res)
    {
        ++playCount;
        lastGrade = curGrade;
        seasonCurrent = _res.season;
        curGrade = _res.grade;
        curRank = _res.rank;
        curRankRate = _res.rankRate;
        curScore = _res.score;
        lastRank = _res.rankLast;
        lastScore = _res.scoreLast;
        winningStreak = _res.record;

        // 이번 전투의 결과입니다.
        var battle_result = (BattleFinishType)_res.playResult;
        // Only a Win raises winCount, while playCount rose for every result.
        if (battle_result == BattleFinishType.Win)
            ++winCount;

        // Honor points are read from this fight's reward bundle and replace the previous value.
        rewardHonorPoint = RewardProcessor.Find_Currency(_res.rewards, GDE_PriceType.HonorPoint);

        // The result is written onto whichever list the fight was started from: the opponent list
        // for a rival, the history list for a revenge fight.
        if (selectedMatchData.matchType == PVPMatchType.Rival)
        {
            var selected_match = GetCurMatchData();
            if (selected_match != null)
                selected_match.playResult = battle_result;
        }
        else if (selectedMatchData.matchType == PVPMatchType.Revenge)
        {
            var selected_revenge = GetCurMatchRecordData();
            if (selected_revenge != null)
                selected_revenge.revengeResult = battle_result;
        }

        // The network state returns to lobby before DoFinishBattle, leaving the PVM state that
        // RequestFinishBattle entered.
        NetworkMgr.GetInstance().ChangeState(NetworkFSM_Lobby.Instance);
        DoFinishBattle(battle_result);
    }

    /// <summary>
    /// The minor arena's finish is its own request, sent in the PVM network state that allows it.
    /// </summary>
    protected override void RequestFinishBattle(BattleFinishType _finish_type)
    {
        NetworkMgr.GetInstance().ChangeState(NetworkFSM_PVM.Instance);
        var req = new ProtoDefine.GameProtocol.C2S_PlayPVMFinish();
        req.playResult = (int)_finish_type;
        NetworkMgr.GetInstance().Request(req);
    }

    /// <summary>
    /// Returns true only on the call that actually sends the First request; later calls until the
    /// next Init return false without sending.
    /// </summary>
    public bool TryPVPMatchList_First()
    {
        if (!_isReqFirstMatchList)
        {
            _isReqFirstMatchList = true;
            TryPVPMatchList(ListRefreshType.First);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Sends an Auto refresh only when no opponent in matchList can still be fought, which includes
    /// an empty list.
    /// </summary>
    public bool TryPVPMatchList_Auto()
    {
        if (!IsDoneBattle_MatchList())
            return false;

        TryPVPMatchList(ListRefreshType.Auto);
        return false;
    }


    /// <summary>
    /// A season mismatch is only logged, and only in debug builds; the list is applied either way.
    /// </summary>
    public void Recv_PVPMatchList(S2C_PVMMatchList _res)
    {
        _matchListRefreshTimeTick = _res.matchRefreshTime;

        if (seasonCurrent != _res.matchSeason)
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("invalid season");
        }

        // 이걸 만약 보냈다면 무조건 초기화(Count만)
        if (_res.isRecordReset)
            winningStreak = 0;

        // The list is rebuilt from scratch, skipping null entries, and listeners receive the live
        // matchList.
        matchList.Clear();
        if (_res.matches != null)
        {
            for (int i = 0, count = _res.matches.Count; i < count; i++)
            {
                if (_res.matches[i] != null)
                    matchList.Add(new ArenaMatchListData(_res.matches[i]));
            }
        }

        if (eventMatchList != null)
            eventMatchList(matchList);
    }

    /// <summary>
    /// Enemy data is loaded before the selection so listeners get a filled actor group; a PVM reply
    /// selects from matchList and a History reply from recordList, both keyed by matchListUid,
    /// while other types only update the enemy data.
    /// </summary>
    public void Recv_PVPMatchInfo(S2C_PVMMatchInfo _res)
    {
        _enemyAccountData.InitData(_res.enemy);
        _enemyActorDataGroup.InitData(0, _res.enemy, null);

        if (_res.matchType == (int)PVPMatchType.PVM)
        {
            var selected_match = FindMatchData(_res.matchListUid);
            selectedMatchData.Init(selected_match);

            if (eventSelectedMatchData != null)
                eventSelectedMatchData(selected_match, _enemyActorDataGroup);
        }
        else if (_res.matchType == (int)PVPMatchType.History)
        {
            var selected_record = FindMatchRecordData(_res.matchListUid);
            selectedMatchData.Init(selected_record);

            if (eventSelectedRecordData != null)
                eventSelectedRecordData(selected_record, _enemyActorDataGroup);
        }
    }

    /// <summary>
    /// Overwrites the current and last-season standing and notifies eventMyRanking; the best values
    /// and the play counts are left untouched.
    /// </summary>
    public void Recv_PVPRankingInfo(S2C_PVMRankingInfo _res)
    {
        curScore = _res.score;
        curGrade = _res.grade;
        curRank = _res.rank;
        curRankRate = _res.rankRate;
        seasonLastPlay = _res.seasonLast;
        gradeLast = _res.gradeLast;
        rankLast = _res.rankLast;

        if (eventMyRanking != null)
            eventMyRanking();
    }

    /// <summary>
    /// An unknown season type maps to no list, so nothing is cleared or raised; null entries are
    /// skipped, and only the Current list raises an event while Previous is filled silently.
    /// </summary>
    public void Recv_PVPRankingList(ArenaSeasonType _type, List<DefPVPRank> _listPVPRank)
    {
        var rank_list = GetRankList(_type);
        if(rank_list != null)
        {
            rank_list.Clear();

            var target_list = _listPVPRank;
            if(target_list != null)
            {
                for(int i = 0, count = target_list.Count; i < count; ++i)
                {
                    var read_data = target_list[i];
                    if(read_data != null)
                    {
                        var new_data = new ArenaRankingListData();
                        new_data.SetData(read_data, OtherPlayerLobbyType.ArenaMinor);
                        rank_list.Add(new_data);
                    }
                }
            }

            if(_type == ArenaSeasonType.Current)
            {
                if(eventTopRankingList != null)
                    eventTopRankingList(topRankingList);
            }
        }
    }

    /// <summary>
    /// History is appended rather than cleared, then sorted by recordSerialID descending and cut to
    /// MAX_RECORD_LIST_COUNT, so the highest serials survive; for example, 8 kept plus 5 received
    /// gives 13, and the 3 lowest are removed. Listeners are notified even when the reply holds
    /// nothing.
    /// </summary>
    public void Recv_PVPRecordList(S2C_PVMHistoryList _res)
    {
        if(_res.historys != null)
        {
            int history_count = _res.historys.Count;
            if (0 < history_count)
            {
                for (int i = 0; i < history_count; ++i)
                {
                    var data = _res.historys[i];

                    var new_data = new ArenaRecordListData();
                    // Index i is the position within this reply, not within recordList after
                    // sorting.
                    new_data.InitData(i, data, fixedMapType);
                    recordList.Add(new_data);
                }

                recordList.Sort((x, y) => y.recordSerialID.CompareTo(x.recordSerialID));

                int list_count = recordList.Count;
                if (list_count > MAX_RECORD_LIST_COUNT)
                {
                    int remove_count = list_count - MAX_RECORD_LIST_COUNT;
                    recordList.RemoveRange(MAX_RECORD_LIST_COUNT, remove_count);
                }
            }
        }

        if(eventRecordList != null)
            eventRecordList(recordList);
    }

    /// <summary>
    /// Returns null unless the selected opponent came from the rival list.
    /// </summary>
    public ArenaMatchListData GetCurMatchData()
    {
        if(selectedMatchData.matchType == PVPMatchType.Rival)
            return FindMatchData(selectedMatchData.matchSerial);
        else
            return null;
    }

    /// <summary>
    /// Linear search by serial; returns null when no entry matches.
    /// </summary>
    public ArenaMatchListData FindMatchData(ulong _match_list_serial)
    {
        if(matchList != null)
        {
            for(int i = 0, count = matchList.Count; i < count; ++i)
            {
                if(matchList[i].matchSerial == _match_list_serial)
                    return matchList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Counterpart of GetCurMatchData for revenge selections, which are looked up in recordList.
    /// </summary>
    public ArenaRecordListData GetCurMatchRecordData()
    {
        if(selectedMatchData.matchType == PVPMatchType.Revenge)
            return FindMatchRecordData(selectedMatchData.matchSerial);
        else
            return null;
    }

    public ArenaRecordListData FindMatchRecordData(ulong _record_serial)
    {
        if(recordList != null)
        {
            for(int i = 0, count = recordList.Count; i < count; ++i)
            {
                if(recordList[i].recordSerialID == _record_serial)
                    return recordList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A season reward is claimable only when the last played season is the one just before the
    /// current one, the current season is still open, and fewer rewards were taken than
    /// seasonLastPlay; for example, current 5, last played 4 and rewarded 3 gives true, while
    /// rewarded 4 gives false.
    /// </summary>
    public bool IsValidSeasonReward()
    {
        if(seasonLastPlay == seasonCurrent - 1 &&
           IsPlayable())
        {
            return seasonLastReward < seasonLastPlay;
        }

        return false;
    }

    /// <summary>
    /// True when no entry reports IsValidBattle, which also holds for an empty list.
    /// </summary>
    private bool IsDoneBattle_MatchList()
    {
        for(int i = 0, count = matchList.Count; i < count; ++i)
        {
            if(matchList[i].IsValidBattle())
                return false;
        }

        return true;
    }

    /// <summary>
    /// Maps the season type to its list; other values yield null, which Recv_PVPRankingList checks
    /// in order to skip.
    /// </summary>
    public List<ArenaRankingListData> GetRankList(ArenaSeasonType _type)
    {
        switch (_type)
        {
            case ArenaSeasonType.Current:
                return topRankingList;

            case ArenaSeasonType.Previous:
                return prevRankingList;

            default:
                return null;
        }
    }

    /// <summary>
    /// Message box callback: only a confirmed box sends the FreeRefresh request.
    /// </summary>
    private void OnMsgBoxEvent_ResetMatchList_Free(bool _is_ok)
    {
        if (_is_ok)
            TryPVPMatchList(ListRefreshType.FreeRefresh);
    }


    /// <summary>
    /// Schedules a local push two hours before the season ends: with 10,000 seconds left it fires
    /// after 2,800 seconds, and with fewer than 7,200 seconds left nothing is registered.
    /// </summary>
    void PushRegisterBattlePVPSeasonTime()
    {
        long Duration = GetSeasonLimitTimeTick();

        TimeSpan Tp = new TimeSpan(Duration);
        // The cast drops fractional seconds.
        int PushSeconds = (int)Tp.TotalSeconds;

        if (PushSeconds >= 7200)
        {
            PushSeconds -= 7200;
            RegisterPVPEvnetPush(PushSeconds);
        }
        
    }

    void RegisterPVPEvnetPush(int Timer)
    {
        // Bar-style push of type pvpevent with empty text fields, handed to HiveSDKMgr for
        // registration.
        LocalPush NewPush = new LocalPush(Timer, LocalPush.PushStateType.Bar, PushType.pvpevent, string.Empty, string.Empty, string.Empty,  string.Empty, string.Empty, "app");
        HiveSDKMgr.Instance.Call_LocalPushRegister(NewPush);
    }
    

    /// <summary>
    /// 시즌 중(종료 전)일 때만 대전할 수 있다.
    /// </summary>
    public bool IsPlayable()
    {
        return IsSeasonPlayable(seasonFinish);
    }

    /// <summary>
    /// Compares against _nextSeasonStartTime, which includes the seasonDelay gap after
    /// seasonFinish.
    /// </summary>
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
    public bool TryPVMRankingInfo()
    {
        return TryMyRankingRequest(ref _refreshMyRankLastTimeTick, REFRESH_DELAY_MINUTE_MY_RANK, new ProtoDefine.GameProtocol.C2S_PVMRankingInfo());
    }

    /// <summary>
    /// 시즌 중이 아니면 대전을 시작하지 않는다.
    /// </summary>
    bool CheckArenaSeason()
    {
        return IsPlayable();
    }

    /// <summary>
    /// Sends the list request with the given refresh kind; the reply comes back through
    /// Recv_PVPMatchList.
    /// </summary>
    void TryPVPMatchList(ProtoDefine.GameProtocol.ListRefreshType _type)
    {
        ProtoDefine.GameProtocol.C2S_PVMMatchList req = new ProtoDefine.GameProtocol.C2S_PVMMatchList();
        req.refreshType = (int)_type;
        NetworkMgr.GetInstance().Request(req);
    }
}
