using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// The player's expedition; playState is a BattleState_Expedition.
    /// </summary>
    [ProtoContract]
    public class DefPlayerExpedition : Extensible
    {
        [ProtoMember(1)] public long reset;
        /// <summary>
        /// Sent as an int, and an unset playState decodes as 0.
        /// </summary>
        [ProtoMember(2)] public int playState;
        [ProtoMember(3)] public int weatherId;
        [ProtoMember(4)] public int mapId;
        /// <summary>
        /// Starts empty and stays empty, not null, when nothing is sent.
        /// </summary>
        [ProtoMember(5)] public List<int> supplyIds = new List<int>();
    }

    [ProtoContract]
    public class C2S_ExpeditionInfo : Extensible
    {
    }

    [ProtoContract]
    public class S2C_ExpeditionInfo : Extensible
    {
        [ProtoMember(1)] public int mapId;
        [ProtoMember(2)] public int weatherId;
    }

    [ProtoContract]
    public class C2S_PlayExpeditionGameStart : Extensible
    {
        [ProtoMember(1)] public int supplyId;
    }

    [ProtoContract]
    public class S2C_PlayExpeditionGameStart : Extensible
    {
        [ProtoMember(1)] public int supplyId;
        [ProtoMember(2)] public int weatherId;
        [ProtoMember(3)] public int mapId;
        /// <summary>
        /// Reuses the arena DefPVPPlayer type for each enemy team.
        /// </summary>
        [ProtoMember(4)] public List<DefPVPPlayer> enemys = new List<DefPVPPlayer>();
    }

    /// <summary>
    /// The next battle of the expedition under way: its first field (1-based) and the enemy teams of its fields.
    /// </summary>
    [ProtoContract]
    public class C2S_PlayExpeditionContinue : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PlayExpeditionContinue : Extensible
    {
        [ProtoMember(1)] public int fieldId;
        [ProtoMember(2)] public List<DefPVPPlayer> enemys = new List<DefPVPPlayer>();
    }

    [ProtoContract]
    public class C2S_PlayExpeditionGiveup : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PlayExpeditionGiveup : Extensible
    {
    }

    [ProtoContract]
    public class C2S_PlayExpeditionStageContinue : Extensible
    {
    }

    [ProtoContract]
    public class S2C_PlayExpeditionStageContinue : Extensible
    {
        [ProtoMember(1)] public List<DefCurrency> currencies = new List<DefCurrency>();
    }

    [ProtoContract]
    public class C2S_ExpeditionSupplyUpgrade : Extensible
    {
        [ProtoMember(1)] public int supplyId;
    }

    [ProtoContract]
    public class S2C_ExpeditionSupplyUpgrade : Extensible
    {
        [ProtoMember(1)] public int supplyId;
        /// <summary>
        /// Both the old and the new supply id are sent.
        /// </summary>
        [ProtoMember(2)] public int newSupplyId;
        [ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
        [ProtoMember(4)] public List<DefItem> items = new List<DefItem>();
    }

    /// <summary>
    /// One searched mission of an expedition or exploration stage, built by the client.
    /// </summary>
    [ProtoContract]
    public class DefMissionComplete : Extensible
    {
        /// <summary>
        /// A false empty and a zero missionId are not written, so absent fields read as false and
        /// 0.
        /// </summary>
        [ProtoMember(1)] public bool empty;
        [ProtoMember(2)] public int fuelCharge;
        [ProtoMember(3)] public int killCount;
        [ProtoMember(4)] public int missionId;
    }
}
