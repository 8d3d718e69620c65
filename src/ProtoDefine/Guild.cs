using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// Join setting of a guild. Both spellings of a kind share its value.
    /// </summary>
    public enum GuildJoinType
    {
        /// <summary>
        /// None is 0, which is also what an unset joinType decodes to. Names sharing a value cannot
        /// both be switch cases, and ToString may return either.
        /// </summary>
        None        = 0,
        FreeJoin    = 1,
        OK_Auto     = 1,
        ApplyJoin   = 2,
        NO          = 3,
        OpenStart   = 3,
    }

    /// <summary>
    /// Values match GDE_GuildMemberType.
    /// </summary>
    public enum GuildMemberType
    {
        /// <summary>
        /// Leader is 0, so a guildGrade left unset decodes as Leader.
        /// </summary>
        Leader      = 0,
    }

    /// <summary>
    /// No member is 0, though an unset int field decodes as 0. Each value has an upper-case name
    /// and a mixed-case name.
    /// </summary>
    public enum GWarLogType
    {
        ATTACK      = 1,
        Attack      = 1,
        DEFENSE     = 2,
        Defense     = 2,
    }

    /// <summary>
    /// The mark fields sit at tags 7 to 10 as markbType, markbColor, markType, markColor.
    /// DefGWarGuild puts markType first at tags 3 to 6, and DefGRaidGuildRankInfo has no
    /// markbColor.
    /// </summary>
    [ProtoContract]
    public class DefGuild : Extensible
    {
        [ProtoMember(1)] public ulong guildUid;
        [ProtoMember(2)] public string guildName;
        [ProtoMember(3)] public string intro;
        [ProtoMember(4)] public int joinType;
        [ProtoMember(5)] public int guildwarGrade;
        [ProtoMember(6)] public int guildwarScore;
        [ProtoMember(7)] public int markbType;
        [ProtoMember(8)] public int markbColor;
        [ProtoMember(9)] public int markType;
        [ProtoMember(10)] public int markColor;
        [ProtoMember(11)] public int memberCount;
        [ProtoMember(12)] public int memberLimit;
        [ProtoMember(13)] public int state;
        [ProtoMember(14)] public long updateDate;
    }

    [ProtoContract]
    public class DefGuildRecommand : Extensible
    {
        [ProtoMember(1)] public ulong guildUid;
        [ProtoMember(2)] public string guildName;
        [ProtoMember(3)] public string intro;
        [ProtoMember(4)] public int joinType;
        [ProtoMember(5)] public ulong masterAccountUid;
        [ProtoMember(6)] public string masterNickname;
        [ProtoMember(7)] public int masterLevel;
        [ProtoMember(8)] public int markbType;
        [ProtoMember(9)] public int markbColor;
        [ProtoMember(10)] public int markType;
        [ProtoMember(11)] public int markColor;
        [ProtoMember(12)] public int memberCount;
        [ProtoMember(13)] public int memberLimit;
    }

    /// <summary>
    /// A guild member; guildGrade is a GDE_GuildMemberType.
    /// </summary>
    [ProtoContract]
    public class DefGuildMember : Extensible
    {
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public string nickname;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int heroId;
        [ProtoMember(5)] public ulong heroUid;
        /// <summary>
        /// A guildGrade of 0 reads as Leader.
        /// </summary>
        [ProtoMember(6)] public int guildGrade;
        [ProtoMember(7)] public long loginTime;
        [ProtoMember(8)] public int arenaGrade;
        [ProtoMember(9)] public int arenaScore;
        [ProtoMember(10)] public int gwarAttack;
        [ProtoMember(11)] public int gwarDefense;
        [ProtoMember(12)] public int gwarPoint;
        [ProtoMember(13)] public int gwarPointLast;
        [ProtoMember(14)] public long attendanceDate;
        [ProtoMember(15)] public long attendanceDateLast;
    }

    /// <summary>
    /// A guild log or message board post; value1..value3 depend on logType.
    /// </summary>
    [ProtoContract]
    public class DefGuildLog : Extensible
    {
        /// <summary>
        /// value2 is a ulong and value3 a string, unlike the int value1; logType decides what each
        /// holds.
        /// </summary>
        [ProtoMember(1)] public ulong logUid;
        [ProtoMember(2)] public ulong accountUid;
        [ProtoMember(3)] public string nickname;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public int heroId;
        [ProtoMember(6)] public long logDate;
        [ProtoMember(7)] public int logType;
        [ProtoMember(8)] public int value1;
        [ProtoMember(9)] public ulong value2;
        [ProtoMember(10)] public string value3;
    }

    /// <summary>
    /// My guild's guild war season and the season's settings. Times are unix seconds.
    /// </summary>
    [ProtoContract]
    public class DefGWarSeason : Extensible
    {
        /// <summary>
        /// False bools and zero numbers are not written, so absent fields read as false or 0.
        /// </summary>
        [ProtoMember(1)] public bool isRegister;
        [ProtoMember(2)] public bool isReserved;
        [ProtoMember(3)] public int entry;
        [ProtoMember(4)] public int round;
        [ProtoMember(5)] public int state;
        [ProtoMember(6)] public int win;
        [ProtoMember(7)] public int season;
        [ProtoMember(8)] public int score;
        [ProtoMember(9)] public int grade;
        [ProtoMember(10)] public int scoreLast;
        [ProtoMember(11)] public int gradeLast;
        [ProtoMember(12)] public bool isScoreReset;
        [ProtoMember(13)] public long matchStart;
        [ProtoMember(14)] public long matchEnd;
        [ProtoMember(15)] public int maxRoundAttack;
        [ProtoMember(16)] public int maxRoundCount;
        [ProtoMember(17)] public int maxRoundTime;
        [ProtoMember(18)] public int rankerCycle;
        [ProtoMember(19)] public long rankerReset;
        [ProtoMember(20)] public int seasonCycle;
        [ProtoMember(21)] public int seasonDelay;
        [ProtoMember(22)] public long seasonStart;
        [ProtoMember(23)] public long seasonEnd;
    }

    [ProtoContract]
    public class DefGWarGuild : Extensible
    {
        [ProtoMember(1)] public ulong guildUid;
        [ProtoMember(2)] public string guildName;
        [ProtoMember(3)] public int markType;
        [ProtoMember(4)] public int markColor;
        [ProtoMember(5)] public int markbType;
        [ProtoMember(6)] public int markbColor;
        [ProtoMember(7)] public ulong masterAccountUid;
        [ProtoMember(8)] public string masterNickname;
        [ProtoMember(9)] public int masterLevel;
        [ProtoMember(10)] public int gwarRank;
        [ProtoMember(11)] public int gwarGrade;
        [ProtoMember(12)] public int gwarScore;
        [ProtoMember(13)] public int gwarEntry;
    }

    /// <summary>
    /// One guild war match: guildUid attacks dGuildUid; the d-fields are the defender's.
    /// </summary>
    [ProtoContract]
    public class DefGWarMatch : Extensible
    {
        /// <summary>
        /// Each own field has a d-prefixed twin at the next tag: entry/dEntry at 8 and 9, win/dWin
        /// at 14 and 15, score/dScore at 16 and 17, and gwarGrade/gwarScore at 18 and 19 against 20
        /// and 21.
        /// </summary>
        [ProtoMember(1)] public ulong matchUid;
        [ProtoMember(2)] public ulong guildUid;
        [ProtoMember(3)] public ulong dGuildUid;
        [ProtoMember(4)] public int season;
        [ProtoMember(5)] public int round;
        [ProtoMember(6)] public long startTime;
        [ProtoMember(7)] public long endTime;
        [ProtoMember(8)] public int entry;
        [ProtoMember(9)] public int dEntry;
        [ProtoMember(10)] public int useWildcard;
        [ProtoMember(11)] public int wildcardMax;
        [ProtoMember(12)] public int playResult;
        [ProtoMember(13)] public int play;
        [ProtoMember(14)] public int win;
        [ProtoMember(15)] public int dWin;
        [ProtoMember(16)] public int score;
        [ProtoMember(17)] public int dScore;
        [ProtoMember(18)] public int gwarGrade;
        [ProtoMember(19)] public int gwarScore;
        [ProtoMember(20)] public int dGwarGrade;
        [ProtoMember(21)] public int dGwarScore;
        [ProtoMember(22)] public int damage;
        [ProtoMember(23)] public int damageMax;
        [ProtoMember(24)] public int damageWin;
    }

    [ProtoContract]
    public class DefGWarPlayer : Extensible
    {
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public string nickname;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int heroId;
        [ProtoMember(5)] public int arenaGrade;
        [ProtoMember(6)] public int arenaScore;
        [ProtoMember(7)] public int slot;
    }

    [ProtoContract]
    public class DefGWarAttack : Extensible
    {
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public int attackSlot;
        [ProtoMember(3)] public long attackStart;
        [ProtoMember(4)] public int damage;
        [ProtoMember(5)] public int play;
        [ProtoMember(6)] public int score;
        [ProtoMember(7)] public int win;
    }

    [ProtoContract]
    public class DefGWarDefense : Extensible
    {
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public int damage;
        [ProtoMember(3)] public bool isBattle;
        [ProtoMember(4)] public int play;
        [ProtoMember(5)] public int score;
        [ProtoMember(6)] public int win;
    }

    [ProtoContract]
    public class DefGWarPlay : Extensible
    {
        /// <summary>
        /// The d-fields belong to the account in dAccountUid, named the same way as in
        /// DefGWarMatch.
        /// </summary>
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public ulong dAccountUid;
        [ProtoMember(3)] public int damage;
        [ProtoMember(4)] public int dDamage;
        [ProtoMember(5)] public int heroCount;
        [ProtoMember(6)] public int dHeroCount;
        [ProtoMember(7)] public int kill;
        [ProtoMember(8)] public int dKill;
        [ProtoMember(9)] public int score;
        [ProtoMember(10)] public int dScore;
        [ProtoMember(11)] public int playResult;
        [ProtoMember(12)] public long logDate;
    }

    [ProtoContract]
    public class DefGRaidGuildRankInfo : Extensible
    {
        [ProtoMember(1)] public int markType;
        [ProtoMember(2)] public int markColor;
        [ProtoMember(3)] public int markbType;
        [ProtoMember(4)] public string guildName;
        /// <summary>
        /// Only tag 5 and the long type reach the wire; the field name does not.
        /// </summary>
        [ProtoMember(5)] public long totalDamange;
        [ProtoMember(6)] public int bossStage;
    }

    /// <summary>
    /// A guild member's raid damage; guildGrade is a GDE_GuildMemberType.
    /// </summary>
    [ProtoContract]
    public class DefGRaidMemberRankInfo : Extensible
    {
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public string nickname;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int heroId;
        [ProtoMember(5)] public int guildGrade;
        [ProtoMember(6)] public long totalDamage;
    }
}
