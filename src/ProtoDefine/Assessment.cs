using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// One comment on a hero.
    /// </summary>
    [ProtoContract]
    public class DefHeroCommunityComment : Extensible
    {
        [ProtoMember(1)] public ulong communityUid;
        [ProtoMember(2)] public ulong writerUid;
        [ProtoMember(3)] public string nickname;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public string comments;
        /// <summary>
        /// These bools are not written when false, so an absent flag reads as false.
        /// </summary>
        [ProtoMember(6)] public bool best_comment;
        [ProtoMember(7)] public int bundleId;
        [ProtoMember(8)] public int recommandCount;
        [ProtoMember(9)] public bool recommanded;
        [ProtoMember(10)] public bool visibility;
        [ProtoMember(11)] public bool written;
    }

    [ProtoContract]
    public class C2S_HeroCommunity_List : Extensible
    {
        /// <summary>
        /// Nested beside orderType, which is sent as a plain int: Recent is 0 and Recommand is 1.
        /// </summary>
        public enum OrderType
        {
            Recent      = 0,
            Recommand   = 1,
        }

        [ProtoMember(1)] public int heroId;
        [ProtoMember(2)] public int orderType;
        [ProtoMember(3)] public int pageNumber;
    }

    [ProtoContract]
    public class S2C_HeroCommunity_List : Extensible
    {
        /// <summary>
        /// The response error of this protocol.
        /// </summary>
        public enum Error
        {
            SUCCESS     = 0,
        }

        [ProtoMember(1)] public List<DefHeroCommunityComment> comments = new List<DefHeroCommunityComment>();
    }

    [ProtoContract]
    public class C2S_HeroCommunity_Recommand : Extensible
    {
        [ProtoMember(1)] public ulong communityUid;
    }

    [ProtoContract]
    public class S2C_HeroCommunity_Recommand : Extensible
    {
        /// <summary>
        /// Tag 1 repeats the request's communityUid.
        /// </summary>
        [ProtoMember(1)] public ulong communityUid;
        [ProtoMember(2)] public int recommandCount;
    }
}
