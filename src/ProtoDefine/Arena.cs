using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// The values are written out, so adding or reordering members keeps every existing number.
    /// </summary>
    public enum PVPMatchType
    {
        Rival           = 0,
        Record          = 1,
        Revenge         = 2,
        PVM             = 3,
        History         = 4,
        ChapterStage    = 5,
        FriendshipGuild = 6,
    }

    /// <summary>
    /// How a match list is asked for. The arena and the minor arena name the same three kinds
    /// differently.
    /// </summary>
    public enum ListRefreshType
    {
        /// <summary>
        /// Each pair shares one value, so a switch cannot list both names of a pair as cases, and
        /// ToString may return either name.
        /// </summary>
        generate    = 0,
        First       = 0,
        next        = 1,
        Auto        = 1,
        reset       = 2,
        FreeRefresh = 2,
    }

    /// <summary>
    /// The ProtoMember numbers are the wire tags; field names never go on the wire. Extensible
    /// keeps fields this build does not know, so they survive a re-send.
    /// </summary>
    [ProtoContract]
    public class RankingData : Extensible
    {
        /// <summary>
        /// protobuf-net does not write a zero int, so a score of 0 and a missing score decode
        /// alike.
        /// </summary>
        [ProtoMember(1)] public int iScore;
    }

    /// <summary>
    /// The player's own record in one arena.
    /// </summary>
    [ProtoContract]
    public class DefPlayerPVP : Extensible
    {
        [ProtoMember(1)] public int play;
        [ProtoMember(2)] public int win;
        [ProtoMember(3)] public int record;
        [ProtoMember(4)] public int seasonLast;
        [ProtoMember(5)] public int scoreLast;
        [ProtoMember(6)] public int seasonReward;
        [ProtoMember(7)] public int gradeLast;
        [ProtoMember(8)] public int rankLast;
        /// <summary>
        /// False is not written, so false and absent read the same.
        /// </summary>
        [ProtoMember(9)] public bool isSeasonScoreReset;
        [ProtoMember(10)] public long seasonCurrent;
        [ProtoMember(11)] public long seasonReset;
        [ProtoMember(12)] public int seasonCycle;
        [ProtoMember(13)] public int seasonDelay;
        [ProtoMember(14)] public long rankerReset;
        [ProtoMember(15)] public int rankerCycle;
        [ProtoMember(16)] public int grade;
        [ProtoMember(17)] public int score;
        [ProtoMember(18)] public int gradeBest;
        [ProtoMember(19)] public int scoreBest;
        [ProtoMember(20)] public int seasonBest;
    }

    /// <summary>
    /// An opponent with its team; teams holds the hero uids by slot.
    /// </summary>
    [ProtoContract]
    public class DefPVPPlayer : Extensible
    {
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public int level;
        /// <summary>
        /// A null nickname is not written and comes back null.
        /// </summary>
        [ProtoMember(3)] public string nickname;
        [ProtoMember(4)] public int profileHeroId;
        [ProtoMember(5)] public int grade;
        [ProtoMember(6)] public int score;
        [ProtoMember(7)] public int serverIdx;
        [ProtoMember(8)] public int rank;
        /// <summary>
        /// Both lists start empty and an empty list is not written, so a decoded player has empty
        /// lists, never null ones.
        /// </summary>
        [ProtoMember(9)] public List<DefHeroDetail> heros = new List<DefHeroDetail>();
        [ProtoMember(10)] public List<ulong> teams = new List<ulong>();
    }

    [ProtoContract]
    public class DefPVPRank : Extensible
    {
        /// <summary>
        /// serverIdx and serverRank sit at tags 11 and 12 here, but at 12 and 13 in
        /// DefPVPHistoryInfo.
        /// </summary>
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public int grade;
        [ProtoMember(3)] public string nickname;
        [ProtoMember(4)] public string guildName;
        [ProtoMember(5)] public int profileHeroId;
        [ProtoMember(6)] public int level;
        [ProtoMember(7)] public int rank;
        [ProtoMember(8)] public int rankLast;
        [ProtoMember(9)] public int score;
        [ProtoMember(10)] public int scoreLast;
        [ProtoMember(11)] public int serverIdx;
        [ProtoMember(12)] public int serverRank;
    }

    [ProtoContract]
    public class DefPVPHistoryInfo : Extensible
    {
        [ProtoMember(1)] public ulong historyUid;
        [ProtoMember(2)] public int playResult;
        [ProtoMember(3)] public int result;
        [ProtoMember(4)] public long timestamp;
        [ProtoMember(5)] public ulong enemyUid;
        [ProtoMember(6)] public string nickname;
        [ProtoMember(7)] public string guildName;
        [ProtoMember(8)] public int heroId;
        [ProtoMember(9)] public int level;
        [ProtoMember(10)] public int grade;
        [ProtoMember(11)] public int score;
        [ProtoMember(12)] public int serverIdx;
        [ProtoMember(13)] public int serverRank;
    }

    [ProtoContract]
    public class DefPVPMatchInfo : Extensible
    {
        [ProtoMember(1)] public ulong matchUid;
        [ProtoMember(2)] public int playResult;
        [ProtoMember(3)] public ulong enemyUid;
        [ProtoMember(4)] public string nickname;
        [ProtoMember(5)] public int heroId;
        [ProtoMember(6)] public int level;
        [ProtoMember(7)] public int grade;
        [ProtoMember(8)] public int score;
    }

    /// <summary>
    /// With no fields this request encodes to zero bytes, and the message type alone is the
    /// request. The other empty C2S types in this file work the same way.
    /// </summary>
    [ProtoContract]
    public class C2S_PVPRankingInfo : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PVPRankingInfo : Extensible
    {
        [ProtoMember(1)] public int score;
        [ProtoMember(2)] public int grade;
        [ProtoMember(3)] public int rank;
        [ProtoMember(4)] public int rankRate;
        [ProtoMember(5)] public int seasonLast;
        [ProtoMember(6)] public int gradeLast;
        [ProtoMember(7)] public int rankLast;
    }

    [ProtoContract]
    public class C2S_PVPMatchList : Extensible
    {
        /// <summary>
        /// Sent as a plain int. Set from ListRefreshType, both names of a pair give the same
        /// number: First and generate are both 0.
        /// </summary>
        [ProtoMember(1)] public int refreshType;
    }

    [ProtoContract]
    public class S2C_PVPMatchList : Extensible
    {
        [ProtoMember(1)] public long matchRefreshTime;
        [ProtoMember(2)] public int matchSeason;
        [ProtoMember(3)] public bool isRecordReset;
        [ProtoMember(4)] public List<DefPVPMatchInfo> matches = new List<DefPVPMatchInfo>();
    }

    [ProtoContract]
    public class C2S_PVPMatchInfo : Extensible
    {
        /// <summary>
        /// The response carries these two at tags 2 and 3, because enemy takes tag 1 there.
        /// </summary>
        [ProtoMember(1)] public int matchType;
        [ProtoMember(2)] public ulong matchListUid;
    }

    [ProtoContract]
    public class S2C_PVPMatchInfo : Extensible
    {
        /// <summary>
        /// An absent enemy decodes as null, since message-typed fields here have no initializer.
        /// </summary>
        [ProtoMember(1)] public DefPVPPlayer enemy;
        [ProtoMember(2)] public int matchType;
        [ProtoMember(3)] public ulong matchListUid;
    }

    [ProtoContract]
    public class C2S_PlayPVPFinish : Extensible
    {
        [ProtoMember(1)] public int playResult;
    }

    /// <summary>
    /// The PVM, TeamPVP and PVW finish responses use the same eleven tags with the same types.
    /// </summary>
    [ProtoContract]
    public class S2C_PlayPVPFinish : Extensible
    {
        [ProtoMember(1)] public int season;
        [ProtoMember(2)] public int grade;
        [ProtoMember(3)] public int rank;
        [ProtoMember(4)] public int rankRate;
        [ProtoMember(5)] public int score;
        [ProtoMember(6)] public int rankLast;
        [ProtoMember(7)] public int scoreLast;
        [ProtoMember(8)] public int record;
        [ProtoMember(9)] public int playResult;
        [ProtoMember(10)] public List<DefReward> rewards = new List<DefReward>();
        /// <summary>
        /// Null when the message leaves it out.
        /// </summary>
        [ProtoMember(11)] public DefPlayerTicket ticket;
    }

    [ProtoContract]
    public class C2S_PVPHistoryList : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PVPHistoryList : Extensible
    {
        [ProtoMember(1)] public List<DefPVPHistoryInfo> historys = new List<DefPVPHistoryInfo>();
    }

    /// <summary>
    /// The PVM messages mirror the PVP ones tag for tag and reuse DefPVPMatchInfo, DefPVPPlayer and
    /// DefPVPHistoryInfo.
    /// </summary>
    [ProtoContract]
    public class C2S_PVMRankingInfo : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PVMRankingInfo : Extensible
    {
        [ProtoMember(1)] public int score;
        [ProtoMember(2)] public int grade;
        [ProtoMember(3)] public int rank;
        [ProtoMember(4)] public int rankRate;
        [ProtoMember(5)] public int seasonLast;
        [ProtoMember(6)] public int gradeLast;
        [ProtoMember(7)] public int rankLast;
    }

    [ProtoContract]
    public class C2S_PVMMatchList : Extensible
    {
        [ProtoMember(1)] public int refreshType;
    }

    [ProtoContract]
    public class S2C_PVMMatchList : Extensible
    {
        [ProtoMember(1)] public long matchRefreshTime;
        [ProtoMember(2)] public int matchSeason;
        [ProtoMember(3)] public bool isRecordReset;
        [ProtoMember(4)] public List<DefPVPMatchInfo> matches = new List<DefPVPMatchInfo>();
    }

    [ProtoContract]
    public class C2S_PVMMatchInfo : Extensible
    {
        [ProtoMember(1)] public int matchType;
        [ProtoMember(2)] public ulong matchListUid;
    }

    [ProtoContract]
    public class S2C_PVMMatchInfo : Extensible
    {
        [ProtoMember(1)] public DefPVPPlayer enemy;
        [ProtoMember(2)] public int matchType;
        [ProtoMember(3)] public ulong matchListUid;
    }

    [ProtoContract]
    public class C2S_PlayPVMFinish : Extensible
    {
        [ProtoMember(1)] public int playResult;
    }

    [ProtoContract]
    public class S2C_PlayPVMFinish : Extensible
    {
        [ProtoMember(1)] public int season;
        [ProtoMember(2)] public int grade;
        [ProtoMember(3)] public int rank;
        [ProtoMember(4)] public int rankRate;
        [ProtoMember(5)] public int score;
        [ProtoMember(6)] public int rankLast;
        [ProtoMember(7)] public int scoreLast;
        [ProtoMember(8)] public int record;
        [ProtoMember(9)] public int playResult;
        [ProtoMember(10)] public List<DefReward> rewards = new List<DefReward>();
        [ProtoMember(11)] public DefPlayerTicket ticket;
    }

    [ProtoContract]
    public class C2S_PVMHistoryList : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PVMHistoryList : Extensible
    {
        [ProtoMember(1)] public List<DefPVPHistoryInfo> historys = new List<DefPVPHistoryInfo>();
    }

    /// <summary>
    /// TeamPVP and PVW have no match list; their start-match response carries the enemy directly.
    /// </summary>
    [ProtoContract]
    public class C2S_TeamPVPRankingInfo : Extensible
    {
    }

    [ProtoContract]
    public class S2C_TeamPVPRankingInfo : Extensible
    {
        [ProtoMember(1)] public int score;
        [ProtoMember(2)] public int grade;
        [ProtoMember(3)] public int rank;
        [ProtoMember(4)] public int rankRate;
        [ProtoMember(5)] public int seasonLast;
        [ProtoMember(6)] public int gradeLast;
        [ProtoMember(7)] public int rankLast;
    }

    [ProtoContract]
    public class C2S_PlayTeamPVPStartMatch : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PlayTeamPVPStartMatch : Extensible
    {
        [ProtoMember(1)] public DefPVPPlayer enemy;
    }

    [ProtoContract]
    public class C2S_PlayTeamPVPFinish : Extensible
    {
        [ProtoMember(1)] public int playResult;
    }

    [ProtoContract]
    public class S2C_PlayTeamPVPFinish : Extensible
    {
        [ProtoMember(1)] public int season;
        [ProtoMember(2)] public int grade;
        [ProtoMember(3)] public int rank;
        [ProtoMember(4)] public int rankRate;
        [ProtoMember(5)] public int score;
        [ProtoMember(6)] public int rankLast;
        [ProtoMember(7)] public int scoreLast;
        [ProtoMember(8)] public int record;
        [ProtoMember(9)] public int playResult;
        [ProtoMember(10)] public List<DefReward> rewards = new List<DefReward>();
        [ProtoMember(11)] public DefPlayerTicket ticket;
    }

    [ProtoContract]
    public class C2S_TeamPVPHistoryList : Extensible
    {
    }

    [ProtoContract]
    public class S2C_TeamPVPHistoryList : Extensible
    {
        [ProtoMember(1)] public List<DefPVPHistoryInfo> historys = new List<DefPVPHistoryInfo>();
    }

    [ProtoContract]
    public class C2S_PlayPVWStartMatch : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PlayPVWStartMatch : Extensible
    {
        [ProtoMember(1)] public DefPVPPlayer enemy;
    }

    [ProtoContract]
    public class C2S_PlayPVWFinish : Extensible
    {
        [ProtoMember(1)] public int playResult;
    }

    [ProtoContract]
    public class S2C_PlayPVWFinish : Extensible
    {
        [ProtoMember(1)] public int season;
        [ProtoMember(2)] public int grade;
        [ProtoMember(3)] public int rank;
        [ProtoMember(4)] public int rankRate;
        [ProtoMember(5)] public int score;
        [ProtoMember(6)] public int rankLast;
        [ProtoMember(7)] public int scoreLast;
        [ProtoMember(8)] public int record;
        [ProtoMember(9)] public int playResult;
        [ProtoMember(10)] public List<DefReward> rewards = new List<DefReward>();
        [ProtoMember(11)] public DefPlayerTicket ticket;
    }

    [ProtoContract]
    public class C2S_PVWHistoryList : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PVWHistoryList : Extensible
    {
        [ProtoMember(1)] public List<DefPVPHistoryInfo> historys = new List<DefPVPHistoryInfo>();
    }

    [ProtoContract]
    public class C2S_PVWRankingInfo : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PVWRankingInfo : Extensible
    {
        [ProtoMember(1)] public int score;
        [ProtoMember(2)] public int grade;
        [ProtoMember(3)] public int rank;
        [ProtoMember(4)] public int rankRate;
        [ProtoMember(5)] public int seasonLast;
        [ProtoMember(6)] public int gradeLast;
        [ProtoMember(7)] public int rankLast;
    }

    /// <summary>
    /// The ranking list of one arena (mapType, a GDE_MapType) for the current or the previous
    /// season (seasonType, an ArenaSeasonType).
    /// </summary>
    [ProtoContract]
    public class C2S_PVPRankingList : Extensible
    {
        /// <summary>
        /// Both are plain ints, and an unset one goes out as 0.
        /// </summary>
        [ProtoMember(1)] public int mapType;
        [ProtoMember(2)] public int seasonType;
    }

    [ProtoContract]
    public class S2C_PVPRankingList : Extensible
    {
        /// <summary>
        /// The response repeats the request's mapType and seasonType at the same tags.
        /// </summary>
        [ProtoMember(1)] public int mapType;
        [ProtoMember(2)] public int seasonType;
        [ProtoMember(3)] public List<DefPVPRank> ranks = new List<DefPVPRank>();
    }

    [ProtoContract]
    public class C2S_OtherPlayerTeam : Extensible
    {
        [ProtoMember(1)] public ulong accountUid;
    }

    /// <summary>
    /// Another player's profile and team.
    /// </summary>
    [ProtoContract]
    public class S2C_OtherPlayerTeam : Extensible
    {
        /// <summary>
        /// Tags 1 to 4 match DefPVPPlayer, but serverIdx is tag 5 here and 7 there, and heros is 6
        /// against 9. Decoding one as the other would put serverIdx into grade.
        /// </summary>
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public int level;
        [ProtoMember(3)] public string nickname;
        [ProtoMember(4)] public int profileHeroId;
        [ProtoMember(5)] public int serverIdx;
        [ProtoMember(6)] public List<DefHeroDetail> heros = new List<DefHeroDetail>();
    }
}
