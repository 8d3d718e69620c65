using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// One exploration; actor_list holds the uids of the heroes sent.
    /// </summary>
    [ProtoContract]
    public class DefExplore : Extensible
    {
        [ProtoMember(1)] public List<ulong> actor_list = new List<ulong>();
    }

    [ProtoContract]
    public class DefExploreSeqList : Extensible
    {
    }
}
