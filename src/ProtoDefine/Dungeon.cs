using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// Field names do not go on the wire, so nickName here and nickname in other types differ only
    /// in code.
    /// </summary>
    [ProtoContract]
    public class DefHeroDungeon : Extensible
    {
        [ProtoMember(1)] public long endTime;
        [ProtoMember(2)] public int difficultyGroupId;
        [ProtoMember(3)] public int discoveryGroupId;
        [ProtoMember(4)] public ulong accountUid;
        [ProtoMember(5)] public int clearCount;
        /// <summary>
        /// False is not written, so an absent isEvent reads as false.
        /// </summary>
        [ProtoMember(6)] public bool isEvent;
        [ProtoMember(7)] public string nickName;
    }

    [ProtoContract]
    public class C2S_HeroDungeonList : Extensible
    {
        [ProtoMember(1)] public ulong accountUid;
    }

    [ProtoContract]
    public class S2C_HeroDungeonList : Extensible
    {
        [ProtoMember(1)] public List<DefHeroDungeon> dungeons = new List<DefHeroDungeon>();
    }

    [ProtoContract]
    public class DefSpecialDungeonExpire : Extensible
    {
        [ProtoMember(1)] public int dungeonId;
        [ProtoMember(2)] public long endTime;
        /// <summary>
        /// isInfinite travels beside endTime, and an unset endTime decodes as 0.
        /// </summary>
        [ProtoMember(3)] public bool isInfinite;
    }

    [ProtoContract]
    public class DefAncientGodRaidActiveInfo : Extensible
    {
        [ProtoMember(1)] public long startTime;
        [ProtoMember(2)] public long endTime;
        [ProtoMember(3)] public int groupId;
    }

    /// <summary>
    /// Element type of S2C_EndlessTowerRankList.ranks.
    /// </summary>
    [ProtoContract]
    public class DefEndlessTowerRankInfo : Extensible
    {
        [ProtoMember(1)] public int rank;
        [ProtoMember(2)] public ulong accountUid;
        [ProtoMember(3)] public string nickname;
        [ProtoMember(4)] public int heroId;
        [ProtoMember(5)] public int heroLevel;
        [ProtoMember(6)] public int endlessTowerId;
        [ProtoMember(7)] public long clearDate;
    }
}
