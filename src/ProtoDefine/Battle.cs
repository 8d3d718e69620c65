using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// Battle start request: the selected map and the team that plays it.
    /// </summary>
    [ProtoContract]
    public class C2S_PlayGameStart : Extensible
    {
        [ProtoMember(1)] public int mapId;
        [ProtoMember(2)] public int teamIndex;
        [ProtoMember(3)] public List<ulong> heroUids = new List<ulong>();
    }

    [ProtoContract]
    public class S2C_PlayGameStart : Extensible
    {
        [ProtoMember(1)] public int mapId;
    }

    /// <summary>
    /// Continue request after a lost battle.
    /// </summary>
    [ProtoContract]
    public class C2S_PlayGameContinue : Extensible
    {
        [ProtoMember(1)] public int mapId;
    }

    [ProtoContract]
    public class S2C_PlayGameContinue : Extensible
    {
        [ProtoMember(1)] public int mapId;
    }

    /// <summary>
    /// Battle finish request: the result (BattleFinishType) and the seconds played per field.
    /// </summary>
    [ProtoContract]
    public class C2S_PlayGameFinish : Extensible
    {
        [ProtoMember(1)] public int mapId;
        [ProtoMember(2)] public int playResult;
        [ProtoMember(3)] public List<int> playTimes = new List<int>();
    }

    [ProtoContract]
    public class S2C_PlayGameFinish : Extensible
    {
        [ProtoMember(1)] public int mapId;
        [ProtoMember(2)] public int playResult;
        [ProtoMember(3)] public List<DefReward> rewards = new List<DefReward>();
        [ProtoMember(4)] public List<DefDrop> drops = new List<DefDrop>();
    }
}
