using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// One exploration; actor_list holds the uids of the heroes sent, exploreId the GDS_Explore row
    /// and startTime when the team left (UTC ticks).
    /// </summary>
    [ProtoContract]
    public class DefExplore : Extensible
    {
        [ProtoMember(1)] public List<ulong> actor_list = new List<ulong>();
        [ProtoMember(2)] public int exploreId;
        [ProtoMember(3)] public long startTime;
    }

    [ProtoContract]
    public class DefExploreSeqList : Extensible
    {
    }
}
