// Stand-in for the game server's handling of the game modes: the player's state in the modes, the
// arenas' opponents, histories and rankings, answered from the seed. No game rules: opponents
// are the seed's players, rankings and histories the seed's lists (the account's row in a ranking holds its record in
// that arena; each arena has its own history).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        public DefPlayerPVP pvp { get; set; }
        public DefPlayerPVP pvm { get; set; }
        public DefPlayerPVP teamPvp { get; set; }
        public DefPlayerPVP worldPvp { get; set; }
        public DefPlayerExpedition expedition { get; set; }
        public DefPlayerEndlessTower endlessTower { get; set; }
        public DefPlayerTicket ticket { get; set; }
        /// <summary>The game events the server runs, sent with the user state.</summary>
        public List<DefGameEvent> gameEvents { get; set; } = new List<DefGameEvent>();
        /// <summary>The arenas' opponents; the match list holds them in order, match uid = index + 1.</summary>
        public List<DefPVPPlayer> pvpPlayers { get; set; } = new List<DefPVPPlayer>();
        /// <summary>The team arenas' opponent: its teams hold three teams of five slots in turn.</summary>
        public DefPVPPlayer teamPvpPlayer { get; set; }
        /// <summary>Each arena's history rows, by its map type (a GDE_MapType).</summary>
        public Dictionary<int, List<DefPVPHistoryInfo>> pvpHistory { get; set; } = new Dictionary<int, List<DefPVPHistoryInfo>>();
        public List<DefPVPRank> pvpRanks { get; set; } = new List<DefPVPRank>();
        /// <summary>The opponent picked (its match info asked) since the user state in the single and minor arena, by map type.</summary>
        public Dictionary<int, DefPVPPlayer> arenaMatches { get; set; } = new Dictionary<int, DefPVPPlayer>();
        /// <summary>The history row of the revenge picked since the user state in the single and minor arena (0 for a rival), by map type.</summary>
        public Dictionary<int, ulong> arenaRevenges { get; set; } = new Dictionary<int, ulong>();
        /// <summary>The history rows each arena's history list answered since the user state, by its map type.</summary>
        public Dictionary<int, HashSet<ulong>> historySent { get; set; } = new Dictionary<int, HashSet<ulong>>();
    }

    static class ModeAnswers
    {
        [Answer(Protocol.USER_STATE_ACK)]
        static S2C_UserState UserState(Seed seed, C2S_UserState req)
        {
            S2C_UserState res = new S2C_UserState();
            seed.historySent.Clear();
            seed.arenaMatches.Clear();
            seed.arenaRevenges.Clear();
            res.pvp = seed.pvp;
            res.pvm = seed.pvm;
            res.teamPvp = seed.teamPvp;
            res.worldPvp = seed.worldPvp;
            res.expedition = seed.expedition;
            res.endlessTower = seed.endlessTower;
            res.ticket = seed.ticket;
            res.explores.AddRange(seed.explores.Values);
            res.specialDungeonRotation = seed.specialDungeonRotation;
            res.specialDungeonExpires.AddRange(seed.specialDungeonExpires);
            res.ancientGodRaid = seed.ancientGodRaid;
            res.gameEvents.AddRange(seed.gameEvents);
            return res;
        }

        /// <summary>
        /// The account's rank: its row in the arena's ranking, 0 (no rank) without one.
        /// </summary>
        internal static int AccountRank(Seed seed, DefPlayerPVP pvp)
        {
            return Ranks(seed, pvp).Find(r => r.accountUid == seed.account.accountUid)?.rank ?? 0;
        }

        /// <summary>
        /// The seed's ranking as an arena's (its record given): the account's row holds the record's score and grade,
        /// the rows ranked by score (equal scores in the seed's order).
        /// </summary>
        static List<DefPVPRank> Ranks(Seed seed, DefPlayerPVP pvp)
        {
            List<DefPVPRank> ranks = seed.pvpRanks.ConvertAll(r => ProtoBuf.Serializer.DeepClone(r));
            DefPVPRank mine = ranks.Find(r => r.accountUid == seed.account.accountUid);
            if (mine == null || pvp == null)
                return ranks;
            mine.score = pvp.score;
            mine.grade = pvp.grade;
            ranks = ranks.OrderByDescending(r => r.score).ThenBy(r => r.rank).ToList();
            for (int i = 0; i < ranks.Count; ++i)
                ranks[i].rank = i + 1;
            return ranks;
        }

        static S2C_PVPRankingInfo RankingInfo(Seed seed, DefPlayerPVP pvp)
        {
            S2C_PVPRankingInfo res = new S2C_PVPRankingInfo();
            if (pvp != null)
            {
                res.rank = AccountRank(seed, pvp);
                res.score = pvp.score;
                res.grade = pvp.grade;
                res.seasonLast = pvp.seasonLast;
                res.gradeLast = pvp.gradeLast;
                res.rankLast = pvp.rankLast;
            }
            return res;
        }

        [Answer(Protocol.PVP_RANKING_INFO_ACK)]
        static S2C_PVPRankingInfo PVPRankingInfo(Seed seed, C2S_PVPRankingInfo req)
        {
            return RankingInfo(seed, seed.pvp);
        }

        [Answer(Protocol.PVM_RANKING_INFO_ACK)]
        static S2C_PVMRankingInfo PVMRankingInfo(Seed seed, C2S_PVMRankingInfo req)
        {
            S2C_PVPRankingInfo info = RankingInfo(seed, seed.pvm);
            return new S2C_PVMRankingInfo { rank = info.rank, score = info.score, grade = info.grade, seasonLast = info.seasonLast, gradeLast = info.gradeLast, rankLast = info.rankLast };
        }

        [Answer(Protocol.TEAMPVP_RANKING_INFO_ACK)]
        static S2C_TeamPVPRankingInfo TeamPVPRankingInfo(Seed seed, C2S_TeamPVPRankingInfo req)
        {
            S2C_PVPRankingInfo info = RankingInfo(seed, seed.teamPvp);
            return new S2C_TeamPVPRankingInfo { rank = info.rank, score = info.score, grade = info.grade, seasonLast = info.seasonLast, gradeLast = info.gradeLast, rankLast = info.rankLast };
        }

        /// <summary>
        /// The seed's opponents as a match list; the next refresh is allowed an hour later.
        /// </summary>
        static List<DefPVPMatchInfo> Matches(Seed seed)
        {
            List<DefPVPMatchInfo> matches = new List<DefPVPMatchInfo>();
            for (int i = 0; i < seed.pvpPlayers.Count; ++i)
            {
                DefPVPPlayer player = seed.pvpPlayers[i];
                matches.Add(new DefPVPMatchInfo { matchUid = (ulong)(i + 1), enemyUid = player.accountUid, nickname = player.nickname,
                    heroId = player.profileHeroId, level = player.level, grade = player.grade, score = player.score });
            }
            return matches;
        }

        [Answer(Protocol.PVP_MATCH_LIST_ACK)]
        static S2C_PVPMatchList PVPMatchList(Seed seed, C2S_PVPMatchList req)
        {
            S2C_PVPMatchList res = new S2C_PVPMatchList();
            res.matchRefreshTime = DateTime.UtcNow.AddHours(1).Ticks;
            res.matchSeason = seed.pvp != null ? (int)seed.pvp.seasonCurrent : 0;
            res.matches.AddRange(Matches(seed));
            return res;
        }

        [Answer(Protocol.PVM_MATCH_LIST_ACK)]
        static S2C_PVMMatchList PVMMatchList(Seed seed, C2S_PVMMatchList req)
        {
            S2C_PVMMatchList res = new S2C_PVMMatchList();
            res.matchRefreshTime = DateTime.UtcNow.AddHours(1).Ticks;
            res.matchSeason = seed.pvm != null ? (int)seed.pvm.seasonCurrent : 0;
            res.matches.AddRange(Matches(seed));
            return res;
        }

        /// <summary>
        /// The arena's history rows (none when the seed holds none for it).
        /// </summary>
        static List<DefPVPHistoryInfo> History(Seed seed, GDE_MapType arena)
        {
            List<DefPVPHistoryInfo> rows;
            return seed.pvpHistory.TryGetValue((int)arena, out rows) ? rows : new List<DefPVPHistoryInfo>();
        }

        /// <summary>
        /// A rival is found by its match uid, a revenge by the enemy of the arena's history row.
        /// </summary>
        static DefPVPPlayer FindEnemy(Seed seed, GDE_MapType arena, int matchType, ulong uid)
        {
            if (matchType == (int)PVPMatchType.Rival)
                return uid >= 1 && (int)uid <= seed.pvpPlayers.Count ? seed.pvpPlayers[(int)uid - 1] : null;

            DefPVPHistoryInfo history = History(seed, arena).Find(h => h.historyUid == uid);
            return history != null ? seed.pvpPlayers.Find(p => p.accountUid == history.enemyUid) : null;
        }

        /// <summary>
        /// The opponent found is the arena's picked one (a start of its map needs one), with the history
        /// row of a revenge.
        /// </summary>
        static void PickMatch(Seed seed, GDE_MapType arena, DefPVPPlayer enemy, int matchType, ulong uid)
        {
            if (enemy != null)
            {
                seed.arenaMatches[(int)arena] = enemy;
                seed.arenaRevenges[(int)arena] = matchType == (int)PVPMatchType.Rival ? 0ul : uid;
            }
        }

        /// <summary>
        /// The picked opponent is fought: a revenge's row in the arena's history takes the result. The pick
        /// stays until the user state, as the client keeps its selected match after a finish (the arena's next start
        /// in the login is on it); the user state drops it, as the prepare window of a new login shows no opponent.
        /// </summary>
        internal static void EndMatch(Seed seed, GDE_MapType arena, int playResult)
        {
            ulong uid;
            DefPVPHistoryInfo history = seed.arenaRevenges.TryGetValue((int)arena, out uid) ? History(seed, arena).Find(h => h.historyUid == uid) : null;
            if (history != null)
                history.playResult = playResult;
        }

        /// <summary>
        /// The history rows the arena's list has not answered since the user state: the client adds each
        /// answer to the rows it holds (its user state starts them anew).
        /// </summary>
        static List<DefPVPHistoryInfo> NewHistory(Seed seed, GDE_MapType arena)
        {
            HashSet<ulong> sent;
            if (!seed.historySent.TryGetValue((int)arena, out sent))
                seed.historySent[(int)arena] = sent = new HashSet<ulong>();
            return History(seed, arena).FindAll(h => sent.Add(h.historyUid));
        }

        [Answer(Protocol.PVP_MATCH_INFO_ACK)]
        static S2C_PVPMatchInfo PVPMatchInfo(Seed seed, C2S_PVPMatchInfo req)
        {
            DefPVPPlayer enemy = FindEnemy(seed, GDE_MapType.Arena, req.matchType, req.matchListUid);
            PickMatch(seed, GDE_MapType.Arena, enemy, req.matchType, req.matchListUid);
            return new S2C_PVPMatchInfo { enemy = enemy, matchType = req.matchType, matchListUid = req.matchListUid };
        }

        [Answer(Protocol.PVM_MATCH_INFO_ACK)]
        static S2C_PVMMatchInfo PVMMatchInfo(Seed seed, C2S_PVMMatchInfo req)
        {
            // the minor arena's reply names a rival PVM and a record History (as BattleHandle_ArenaMinor reads it)
            int matchType = (int)((int)PVPMatchType.Rival == req.matchType ? PVPMatchType.PVM : PVPMatchType.History);
            DefPVPPlayer enemy = FindEnemy(seed, GDE_MapType.ArenaMinor, req.matchType, req.matchListUid);
            PickMatch(seed, GDE_MapType.ArenaMinor, enemy, req.matchType, req.matchListUid);
            return new S2C_PVMMatchInfo { enemy = enemy, matchType = matchType, matchListUid = req.matchListUid };
        }

        [Answer(Protocol.PLAY_TEAMPVP_START_MATCH_ACK)]
        static S2C_PlayTeamPVPStartMatch PlayTeamPVPStartMatch(Seed seed, C2S_PlayTeamPVPStartMatch req)
        {
            return new S2C_PlayTeamPVPStartMatch { enemy = seed.teamPvpPlayer };
        }

        [Answer(Protocol.PLAY_PVW_START_MATCH_ACK)]
        static S2C_PlayPVWStartMatch PlayPVWStartMatch(Seed seed, C2S_PlayPVWStartMatch req)
        {
            return new S2C_PlayPVWStartMatch { enemy = seed.teamPvpPlayer };
        }

        [Answer(Protocol.PVP_HISTORY_LIST_ACK)]
        static S2C_PVPHistoryList PVPHistoryList(Seed seed, C2S_PVPHistoryList req)
        {
            S2C_PVPHistoryList res = new S2C_PVPHistoryList();
            res.historys.AddRange(NewHistory(seed, GDE_MapType.Arena));
            return res;
        }

        [Answer(Protocol.PVM_HISTORY_LIST_ACK)]
        static S2C_PVMHistoryList PVMHistoryList(Seed seed, C2S_PVMHistoryList req)
        {
            S2C_PVMHistoryList res = new S2C_PVMHistoryList();
            res.historys.AddRange(NewHistory(seed, GDE_MapType.ArenaMinor));
            return res;
        }

        [Answer(Protocol.TEAMPVP_HISTORY_LIST_ACK)]
        static S2C_TeamPVPHistoryList TeamPVPHistoryList(Seed seed, C2S_TeamPVPHistoryList req)
        {
            S2C_TeamPVPHistoryList res = new S2C_TeamPVPHistoryList();
            res.historys.AddRange(NewHistory(seed, GDE_MapType.TeamArena));
            return res;
        }

        [Answer(Protocol.PVW_HISTORY_LIST_ACK)]
        static S2C_PVWHistoryList PVWHistoryList(Seed seed, C2S_PVWHistoryList req)
        {
            S2C_PVWHistoryList res = new S2C_PVWHistoryList();
            res.historys.AddRange(NewHistory(seed, GDE_MapType.ArenaWorld));
            return res;
        }

        [Answer(Protocol.PVP_RANKING_LIST_ACK)]
        static S2C_PVPRankingList PVPRankingList(Seed seed, C2S_PVPRankingList req)
        {
            S2C_PVPRankingList res = new S2C_PVPRankingList();
            res.mapType = req.mapType;
            res.seasonType = req.seasonType;
            DefPlayerPVP pvp = req.seasonType != (int)ArenaSeasonType.Current ? null : (GDE_MapType)req.mapType switch
            {
                GDE_MapType.ArenaMinor => seed.pvm,
                GDE_MapType.TeamArena => seed.teamPvp,
                GDE_MapType.ArenaWorld => seed.worldPvp,
                _ => seed.pvp,
            };
            res.ranks.AddRange(Ranks(seed, pvp));
            return res;
        }
    }
}
