/*
 * Keeps the client-side state of a three-round team arena match and the player's season standing,
 * fed by server answers. Init copies the saved PVP record and builds three enemy groups.
 * RequestStartBattle clears round results, switches the network state and asks for a match; the
 * answer fills the enemy account and teams before DoStartBattle. Each finished round goes through
 * TryFinishBattleRound until GetArenaBattleResult sees two wins or two losses. RequestFinishBattle
 * then reports the result, and Recv_TeamPVPFinish updates the record and returns to the lobby
 * state; ranking and history answers refill lists and are announced through static events.
 */
using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

public sealed partial class BattleHandle_TeamArena : BattleHandle
{
    /// <summary>
    /// Rounds per match and teams per side; it sizes battleRoundResult and bounds every team loop.
    /// </summary>
    public const int TEAM_ARENA_MAX_TEAM_COUNT = 3;

    /// <summary>
    /// Minutes passed to TryMyRankingRequest as the wait between own-rank requests.
    /// </summary>
    private const int REFRESH_DELAY_MINUTE_MY_RANK = 1;
    /// <summary>
    /// Cap on recordList after each merge of history entries.
    /// </summary>
    private const int MAX_RECORD_LIST_COUNT = 10;


    public int playCount;
    public int winCount;
    public int seasonLastPlay;
    public int seasonLastPlayScore;
    public int seasonLastReward;
    public int gradeLast;
    public int rankLast;
    public bool isSeasonScoreReset;
    public int seasonCurrent;
    /// <summary>
    /// End of the current season, in the tick units that TimeSpan.Ticks are added to; ResetSeason
    /// moves it forward by seasonCycle days.
    /// </summary>
    public long seasonFinish;
    /// <summary>
    /// seasonCycle is read as days and seasonDelay as minutes when the season times are derived.
    /// </summary>
    public int seasonCycle;
    public int seasonDelay;

    public long rankerReset;
    public int rankerCycle;

    public int curGrade;
    public int curScore;
    public int curRank;
    public int curRankRate;

    public int lastScore;
    public int lastRank;
    public int lastGrade;

    public int bestSeason;
    public int bestGrade;
    public int bestScore;

    public int winningStreak;

    public int rewardValorPoint;

    /// <summary>
    /// Static events are shared by every instance of this class; each one is checked for null
    /// before it is raised.
    /// </summary>
    public static event Action eventResetSeason;
    public static event Action eventMyRanking;
    public static event Action<List<ArenaRankingListData>> eventTopRankingList;
    public static event Action<List<ArenaRecordListData>> eventRecordList;
    public static event Action eventChangedSeasonRewardState;
    public static event Action<int> eventStartBattleRound;
    public static event Action<int, BattleFinishType, bool> eventFinishBattleRound;


    /// <summary>
    /// Moment the next season opens, seasonFinish plus seasonDelay minutes, recomputed by Init and
    /// ResetSeason.
    /// </summary>
    private long _nextSeasonStartTime;


    /// <summary>
    /// Last-request stamps handed by ref to the rank request helper; ResetSeason zeroes all three.
    /// </summary>
    private long _refreshMyRankLastTimeTick;
    private long _refreshTopRankRefreshTimeTick;
    private long _refreshRecordRefreshTimeTick;

    private int _ticketBuyCount;
    private long _ticketBuyResetTime;


    /// <summary>
    /// Opponent account, refilled in place by each first-round match answer and returned by
    /// GetEnemyUserAccountData.
    /// </summary>
    private readonly BattleUserAccountData _enemyAccountData = new BattleUserAccountData();

    /// <summary>
    /// One group per enemy team, indexed by team; only InitTeamSlot adds groups, so the list stays
    /// empty until Init runs.
    /// </summary>
    public readonly List<BattleActorDataGroup> enemyTeamList = new List<BattleActorDataGroup>();

    public List<ArenaRankingListData> topRankingList = new List<ArenaRankingListData>();

    public List<ArenaRecordListData> recordList = new List<ArenaRecordListData>();

    /// <summary>
    /// Previous-season ranking, filled through GetRankList(ArenaSeasonType.Previous); unlike
    /// topRankingList, refilling it raises no event.
    /// </summary>
    public readonly List<ArenaRankingListData> prevRankingList = new List<ArenaRankingListData>();


    public override BattleTeamType battleTeamType { get { return BattleTeamType.TeamArena; } }


    /// <summary>
    /// Index of the last finished round, -1 while no round of the current match has finished;
    /// GetArenaBattleResult and IsReadyForFirstBattle read it.
    /// </summary>
    private int _lastPlayTeamIndex = -1;

    /// <summary>
    /// Index of the round being played, 0 to 2; curBattleRound shows it 1-based.
    /// </summary>
    private int _curPlayTeamIndex;
    public int curBattleRound { get { return (_curPlayTeamIndex + 1); } }

    /// <summary>
    /// Result per round, None until that round finishes; ResetTeamArenaRound clears it.
    /// </summary>
    private readonly BattleFinishType[] battleRoundResult = new BattleFinishType[TEAM_ARENA_MAX_TEAM_COUNT];


    public BattleHandle_TeamArena() : base(GDE_MapType.TeamArena)
    {
    }

    public void SetTicketBuyData(int _buy_count, long _reset_time)
    {
        _ticketBuyCount = _buy_count;
        _ticketBuyResetTime = _reset_time;
    }

    /// <summary>
    /// Only announces the current round number to listeners; no round state changes here.
    /// </summary>
    public void TryStartNextBattleRound()
    {
        if (null != eventStartBattleRound)
        {
            eventStartBattleRound(curBattleRound);
        }         
    }

    /// <summary>
    /// Stores the result at the current index, marks that round as last played, then advances the
    /// index. The clamp to 2 leaves a third finished round at index 2, so curBattleRound stays 3.
    /// </summary>
    public void TryFinishBattleRound(BattleFinishType _type)
    {
        var count = battleRoundResult.Length;
        if (_curPlayTeamIndex >= 0 && _curPlayTeamIndex < count)
        {
            battleRoundResult[_curPlayTeamIndex] = _type;
        }

        // Taken before advancing so the event reports the round that just ended, not the next one.
        var temp_before_round = curBattleRound;

        _lastPlayTeamIndex = _curPlayTeamIndex;

        ++_curPlayTeamIndex;
        _curPlayTeamIndex = ExtendMath.Clamp(_curPlayTeamIndex, 0, (TEAM_ARENA_MAX_TEAM_COUNT - 1));

        // The match outcome is evaluated only when someone listens. For example, wins in rounds 1
        // and 2 report (2, Win, true), and round 3 is not needed.
        if (null != eventFinishBattleRound)
        {
            var _is_arena_finish = IsFinishTeamArena();
            eventFinishBattleRound(temp_before_round, _type, _is_arena_finish);
        }
    }

    /// <summary>
    /// True once either side has two round results, which takes two or three finished rounds.
    /// </summary>
    public bool IsFinishTeamArena()
    {
        var _result = GetArenaBattleResult();
        return (BattleFinishType.None != _result) ? true : false;
    }

    public BattleFinishType GetArenaBattleResult()
    {
        // No verdict until at least two rounds have finished, because one round alone cannot reach
        // two of either result.
        if (_lastPlayTeamIndex >= 1)
        {
            // 승/패 카운트 합산
            var win_count = 0;
            var lose_count = 0;
            // Example: Win, Lose, None gives one of each and returns None, so a third round is
            // played; a Lose there makes two losses and returns Lose.
            var result_count = battleRoundResult.Length;
            for (var i = 0; i < result_count; ++i)
            {
                var _result = battleRoundResult[i];
                if (BattleFinishType.None == _result) { continue; }

                // Any result other than None and Win counts as a loss here.
                if (BattleFinishType.Win == _result)
                {
                    ++win_count;
                }
                else
                {
                    ++lose_count;
                }
            }

            // 과반수 이상 승리 시 팀아레나 승리
            if (win_count >= 2)
            {
                return BattleFinishType.Win;
            }

            // 과반수 이상 패배 시 팀아레나 패배
            if (lose_count >= 2)
            {
                return BattleFinishType.Lose;
            }
        }

        return BattleFinishType.None;
    }

    /// <summary>
    /// True from the reset in RequestStartBattle until the first round finishes.
    /// </summary>
    public bool IsReadyForFirstBattle()
    {
        return (_lastPlayTeamIndex < 0) ? true : false;
    }

    /// <summary>
    /// Out-of-range indexes and unplayed rounds both yield None and false.
    /// </summary>
    public bool FindTeamBattleResult(int _team_index, out BattleFinishType _result)
    {
        if (_team_index >= 0 && _team_index < battleRoundResult.Length)
        {
            _result = battleRoundResult[_team_index];
        }                
        else
        {
            _result = BattleFinishType.None;
        }

        return (BattleFinishType.None != _result) ? true : false;
    }

    /// <summary>
    /// Called from RequestStartBattle, so each match starts at round 1 with no stored results.
    /// </summary>
    private void ResetTeamArenaRound()
    {
        _curPlayTeamIndex = 0;
        _lastPlayTeamIndex = -1;

        var count = battleRoundResult.Length;
        for (var i = 0; i < count; ++i)
        {
            battleRoundResult[i] = BattleFinishType.None;
        }
    }
    
    /// <summary>
    /// Builds the enemy slots before copying the saved record and deriving the next season start.
    /// </summary>
    public void Init(DefPlayerPVP _recv_data)
    {
        InitTeamSlot();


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

        bestGrade = _recv_data.gradeBest;
        bestScore = _recv_data.scoreBest;
        bestSeason = _recv_data.seasonBest;

        // lastScore and lastGrade start from the same saved last-season values as
        // seasonLastPlayScore and gradeLast.
        lastScore = _recv_data.scoreLast;
        lastGrade = _recv_data.gradeLast;

        curGrade = _recv_data.grade;
        curScore = _recv_data.score;

        // TimeSpan(0, seasonDelay, 0) means hours, minutes, seconds, so seasonDelay counts
        // minutes: 30 adds 30 × 600,000,000 = 18,000,000,000 ticks to seasonFinish.
        _nextSeasonStartTime = seasonFinish + new TimeSpan(0, seasonDelay, 0).Ticks;
    }

    /// <summary>
    /// Creates three enemy groups, each tagged with its team index and resized with 5, the same
    /// width ParseTeamMember splits slot positions by.
    /// </summary>
    private void InitTeamSlot()
    {
        for (var i = 0; i < TEAM_ARENA_MAX_TEAM_COUNT; ++i)
        {
            var group = new BattleActorDataGroup();
            group.teamIndex = i;
            group.Resize(5, true);
            enemyTeamList.Add(group);
        }
    }

    /// <summary>
    /// Player groups come from the base class; any missing group is skipped.
    /// </summary>
    public void ResetMyTeam()
    {
        for (var team_index = 0; team_index < TEAM_ARENA_MAX_TEAM_COUNT; ++team_index)
        {
            var group = GetPlayerActorGroup(team_index);
            if (null != group)
            {
                group.Resize(5, true);
            }
        }
    }

    /// <summary>
    /// Resizes every enemy group with 5 again; Recv_TeamPVPStartMatch calls this just before
    /// ParseTeamMember.
    /// </summary>
    public void ResetEnemyTeam()
    {
        for (var team_index = 0; team_index < TEAM_ARENA_MAX_TEAM_COUNT; ++team_index)
        {
            var group = GetEnemyActorGroup(team_index);
            if (null != group)
            {
                group.Resize(5, true);
            }
        }
    }

    /// <summary>
    /// Acts only when IsNextSeasonStarted accepts _nextSeasonStartTime. It zeroes the season
    /// counters, advances the season number and both season times, clears the request stamps,
    /// announces the reset and then asks for the own rank. With seasonCycle 7, seasonFinish moves
    /// forward by 7 days of ticks.
    /// </summary>
    public void ResetSeason()
    {
        if (IsResetSeason())
        {
            playCount = 0;
            winCount = 0;
            winningStreak = 0;
            // lastGrade is cleared along with curGrade, so no grade from the old season carries
            // into the new one.
            lastGrade = curGrade = 0;
            curScore = 0;
            curRank = 0;
            curRankRate = 0;
            seasonCurrent += 1;
            seasonFinish += new TimeSpan(seasonCycle, 0, 0, 0).Ticks;
            _nextSeasonStartTime = seasonFinish + new TimeSpan(0, seasonDelay, 0).Ticks;

            _refreshMyRankLastTimeTick = 0;
            _refreshTopRankRefreshTimeTick = 0;
            _refreshRecordRefreshTimeTick = 0;

            if (eventResetSeason != null)
                eventResetSeason();

            // Runs after the event, so listeners see the cleared figures before the rank request
            // goes out.
            TryPVPRankingInfo();
        }
    }

    public override BattleUserAccountData GetEnemyUserAccountData()
    {
        return _enemyAccountData;
    }


    /// <summary>
    /// Returns null for any index outside the groups built by InitTeamSlot.
    /// </summary>
    public override BattleActorDataGroup GetEnemyActorGroup(int _team_index)
    {
        if (_team_index >= 0 && _team_index < enemyTeamList.Count)
        {
            return enemyTeamList[_team_index];
        }
        return null;
    }

    /// <summary>
    /// The season check runs first, so team members are not inspected out of season.
    /// </summary>
    protected override bool IsAble_StartBattleCondition()
    {
        if (CheckTeamArenaSeason() == false)
            return false;
            
        if (CheckTeamArenaTeamMember() == false)
            return false;

        return true;
    }


    /// <summary>
    /// A hero's position in _data.teams gives its place: position 7 means team 7 / 5 = 1 and slot 7
    /// % 5 = 2. A null entry keeps its list position i.
    /// </summary>
    private void ParseTeamMember(ActorType _type, DefPVPPlayer _data)
    {
        if (_data != null && _data.heros != null)
        {
            var actor_list = _data.heros;
            var actor_count = actor_list.Count;
            if (actor_count > 0)
            {
                for (var i = 0; i < actor_count; ++i)
                {
                    var find_index = i;
                    var actor_detail = actor_list[i];
                    if (actor_detail != null)
                    {
                        find_index = GetSlotIndex(actor_detail.heroUid, _data.teams);
                    }                    

                    // 슬롯 연산
                    var team_index = find_index / 5;
                    // GetActorGroup picks player or enemy groups by _type; a null group skips the
                    // hero.
                    var group = GetActorGroup(_type, team_index);
                    if (group != null)
                    {
                        var slot_index = find_index % 5;
                        group.SetActorFromServer(slot_index, actor_detail, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first position holding the serial, or -1 when the serial is
    /// absent or the list is null.
    /// </summary>
    private int GetSlotIndex(ulong _actor_serial, List<ulong> _slot_list)
    {
        if (_slot_list != null)
        {
            var _team_count = _slot_list.Count;
            for (var i = 0; i < _team_count; ++i)
            {
                if (_actor_serial == _slot_list[i])
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Only a first-round answer sets up the opponent. The account is loaded and the groups are
    /// resized before heroes are placed and the battle starts.
    /// </summary>
    public void Recv_TeamPVPStartMatch(S2C_PlayTeamPVPStartMatch _res)
    {
        if (curBattleRound <= 1)
        {
            _enemyAccountData.InitData(_res.enemy);
            ResetEnemyTeam();
            ParseTeamMember(ActorType.Enemy, _res.enemy);
            DoStartBattle();
        }
        else
        {
            // A start answer that arrives in a later round is logged in debug builds and only
            // re-announces the current round.
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogError("invalid teamArenaState");
            }

            TryStartNextBattleRound();
        }
    }

    public void Recv_TeamPVPFinish(S2C_PlayTeamPVPFinish _res)
    {
        playCount++;
        // Saved before curGrade is overwritten, so lastGrade holds the grade from before this
        // match.
        lastGrade = curGrade;
        seasonCurrent = _res.season;
        curGrade = _res.grade;
        curRank = _res.rank;
        curRankRate = _res.rankRate;
        curScore = _res.score;
        lastRank = _res.rankLast;
        lastScore = _res.scoreLast;
        winningStreak = _res.record;

        // playResult travels as an int and is cast back to BattleFinishType, mirroring the cast in
        // RequestFinishBattle.
        var result_type = (BattleFinishType)_res.playResult;
        if (BattleFinishType.Win == result_type)
        {
            winCount++;
        }

        // Of the rewards, only the ValorPoint currency amount is kept.
        rewardValorPoint = RewardProcessor.Find_Currency(_res.rewards, GDE_PriceType.ValorPoint);

        // Leaves the team PVP network state entered in RequestStartBattle before the battle is
        // finished locally.
        NetworkMgr.GetInstance().ChangeState(NetworkFSM_Lobby.Instance);
        DoFinishBattle(result_type);
    }

    /// <summary>
    /// A match starts from its first round with its own request, in the team PVP network state
    /// that allows it and its finish; the state lasts until the finish answer.
    /// </summary>
    protected override void RequestStartBattle()
    {
        ResetTeamArenaRound();
        NetworkMgr.GetInstance().ChangeState(NetworkFSM_TeamPVP.Instance);
        NetworkMgr.GetInstance().Request(new C2S_PlayTeamPVPStartMatch());
    }

    /// <summary>
    /// Sends the overall match result as an int.
    /// </summary>
    protected override void RequestFinishBattle(BattleFinishType _finish_type)
    {
        C2S_PlayTeamPVPFinish req = new C2S_PlayTeamPVPFinish();
        req.playResult = (int)_finish_type;
        NetworkMgr.GetInstance().Request(req);
    }

    /// <summary>
    /// Refreshes the current and last-season standing, then notifies eventMyRanking listeners.
    /// </summary>
    public void Recv_TeamPVPRankingInfo(S2C_TeamPVPRankingInfo _res)
    {
        curScore = _res.score;
        curGrade = _res.grade;
        curRank = _res.rank;
        curRankRate = _res.rankRate;

        seasonLastPlay = _res.seasonLast;
        gradeLast = _res.gradeLast;
        rankLast = _res.rankLast;

        if (null != eventMyRanking)
        {
            eventMyRanking();
        }
    }

    /// <summary>
    /// Rebuilds the list chosen by _type from scratch and skips null entries; an unknown type
    /// changes nothing. Only the current-season list raises eventTopRankingList.
    /// </summary>
    public void Recv_TeamPVPRankingList(ArenaSeasonType _type, List<DefPVPRank> _listPVPRank)
    {
        var list = GetRankList(_type);
        if (null != list)
        {
            list.Clear();

            var _server_rank_list = _listPVPRank;
            if (null != _server_rank_list)
            {
                var count = _server_rank_list.Count;
                for (var i = 0; i < count; ++i)
                {
                    var _server = _server_rank_list[i];
                    if (null != _server)
                    {
                        var _to_add = new ArenaRankingListData();
                        _to_add.SetData(_server, OtherPlayerLobbyType.TeamArena);

                        list.Add(_to_add);
                    }
                }
            }

            if (ArenaSeasonType.Current == _type && null != eventTopRankingList)
            {
                eventTopRankingList(topRankingList);
            }
        }
    }

    /// <summary>
    /// Merges new history entries into the existing recordList rather than replacing it, sorts by
    /// serial with the highest first, then trims. For example, 8 kept plus 5 new gives 13, and
    /// RemoveRange drops 3 starting at index 10.
    /// </summary>
    public void Recv_TeamPVPRecordList(S2C_TeamPVPHistoryList _res)
    {
        // Max 10
        if (_res.historys != null)
        {
            var count = _res.historys.Count;
            if (count > 0)
            {
                for (var i = 0; i < count; ++i)
                {
                    var _server = _res.historys[i];

                    var _listInfo = new ArenaRecordListData();
                    // The index passed is the entry's position within this answer, not within the
                    // merged list.
                    _listInfo.InitData(i, _server, fixedMapType);
                    recordList.Add(_listInfo);
                }

                recordList.Sort((x, y) => y.recordSerialID.CompareTo(x.recordSerialID));

                var countList = recordList.Count;
                if (countList > MAX_RECORD_LIST_COUNT)
                {
                    int remove = countList - MAX_RECORD_LIST_COUNT;
                    recordList.RemoveRange(MAX_RECORD_LIST_COUNT, remove);
                }
            }
        }

        // Listeners are told even when the answer held no entries.
        if (null != eventRecordList)
        {
            eventRecordList(recordList);
        }
    }

    /// <summary>
    /// A reward is due when the last played season is the one just before the current one, the
    /// season is playable and no reward was taken for it. Current 5, last played 4, last reward 3
    /// gives true; last reward 4 gives false.
    /// </summary>
    public bool IsValidSeasonReward()
    {
        if (seasonLastPlay == (seasonCurrent - 1) && IsPlayable())
        {
            return (seasonLastReward < seasonLastPlay);
        }

        return false;
    }

    /// <summary>
    /// Returns the live lists themselves, so callers and Recv_TeamPVPRankingList work on the same
    /// instances.
    /// </summary>
    public List<ArenaRankingListData> GetRankList(ArenaSeasonType _type)
    {
        switch (_type)
        {
            case ArenaSeasonType.Current:
                return topRankingList;
            case ArenaSeasonType.Previous:
                return prevRankingList;
        }

        return null;
    }

    /// <summary>
    /// 시즌 중(종료 전)일 때만 대전할 수 있다.
    /// </summary>
    public bool IsPlayable()
    {
        return IsSeasonPlayable(seasonFinish);
    }

    /// <summary>
    /// The base helper compares against seasonFinish plus seasonDelay minutes.
    /// </summary>
    bool IsResetSeason()
    {
        return IsNextSeasonStarted(_nextSeasonStartTime);
    }

    /// <summary>
    /// Remaining time measured against seasonFinish by the base helper.
    /// </summary>
    public long GetSeasonLimitTimeTick()
    {
        return GetSeasonRemainTick(seasonFinish);
    }

    /// <summary>
    /// 내 랭킹 요청. 한 번 요청하면 REFRESH_DELAY_MINUTE_MY_RANK 분 동안은 다시 요청하지 않는다.
    /// </summary>
    public bool TryPVPRankingInfo()
    {
        return TryMyRankingRequest(ref _refreshMyRankLastTimeTick, REFRESH_DELAY_MINUTE_MY_RANK, new ProtoDefine.GameProtocol.C2S_TeamPVPRankingInfo());
    }

    /// <summary>
    /// 시즌 중이 아니면 대전을 시작하지 않는다.
    /// </summary>
    bool CheckTeamArenaSeason()
    {
        return IsPlayable();
    }

    /// <summary>
    /// 팀 대전은 세 팀 모두 영웅이 한 명 이상 있어야 한다.
    /// </summary>
    bool CheckTeamArenaTeamMember()
    {
        // All arena teams live in the BattleTeam at index 0 of this team type, and i selects the
        // team inside it. A null BattleTeam fails at once, and an empty actor array fails too,
        // since TrueForAll is true for it.
        BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(battleTeamType, 0);
        for (int i = 0; i < TEAM_ARENA_MAX_TEAM_COUNT; ++i)
        {
            if (null == team || System.Array.TrueForAll(team.GetTeamActorData(i), actor => null == actor))
                return false;
        }
        return true;
    }
}
