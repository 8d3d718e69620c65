using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// Join setting of a guild. Both spellings of a kind share its value.
    /// </summary>
    public enum GuildJoinType
    {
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
        Leader      = 0,
    }

    public enum GWarLogType
    {
        ATTACK      = 1,
        Attack      = 1,
        DEFENSE     = 2,
        Defense     = 2,
    }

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

    [ProtoContract]
    public class DefGuildLog : Extensible
    {
        [ProtoMember(1)] public ulong logUid;
    }

    [ProtoContract]
    public class DefGWarSeason : Extensible
    {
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

    [ProtoContract]
    public class DefGWarMatch : Extensible
    {
        [ProtoMember(1)] public ulong matchUid;
        [ProtoMember(2)] public ulong guildUid;
        [ProtoMember(3)] public ulong dGuildUid;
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
        [ProtoMember(5)] public long totalDamange;
        [ProtoMember(6)] public int bossStage;
    }

    [ProtoContract]
    public class DefGRaidMemberRankInfo : Extensible
    {
    }
}
