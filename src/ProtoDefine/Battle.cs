using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    public enum RewardCreateType
    {
        Default = 0,
        Chest = 1,
    }

    [ProtoContract]
    public class DefReward : Extensible
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int value;
        [ProtoMember(3)] public ulong param;
        [ProtoMember(4)] public int createType;
        [ProtoMember(5)] public List<DefAbility> abilitys = new List<DefAbility>();
    }

    [ProtoContract]
    public class DefDrop : Extensible
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int value;
    }

    /// <summary>
    /// One actor's battle score, built by the client (Helper_BattleScore).
    /// </summary>
    [ProtoContract]
    public class DefBattleStatActor : Extensible
    {
        [ProtoMember(1)] public int actorId;
        [ProtoMember(2)] public ulong heroUid;
        [ProtoMember(3)] public bool isAccount;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public int maximumAttackDamage;
        [ProtoMember(6)] public int maximumAttackHeal;
        [ProtoMember(7)] public int maximumStruckDamage;
        [ProtoMember(8)] public int totalAttackDamage;
        [ProtoMember(9)] public int totalHealAttack;
        [ProtoMember(10)] public int totalStruckDamage;
    }

    [ProtoContract]
    public class DefBattleStatFormation : Extensible
    {
        [ProtoMember(1)] public List<int> actorIds = new List<int>();
    }

    [ProtoContract]
    public class DefBattleStatHeroRank : Extensible
    {
        [ProtoMember(1)] public int actorId;
        [ProtoMember(2)] public float battleStatPer;
    }

    /// <summary>
    /// Battle start request: the selected map, the team that plays it and the friend whose hero
    /// joins it (0: none).
    /// </summary>
    [ProtoContract]
    public class C2S_PlayGameStart : Extensible
    {
        [ProtoMember(1)] public int mapId;
        [ProtoMember(2)] public int teamIndex;
        [ProtoMember(3)] public List<ulong> heroUids = new List<ulong>();
        [ProtoMember(4)] public ulong friendUid;
    }

    /// <summary>
    /// Battle start answer: the map and the account's stamina after its entry cost.
    /// </summary>
    [ProtoContract]
    public class S2C_PlayGameStart : Extensible
    {
        [ProtoMember(1)] public int mapId;
        [ProtoMember(2)] public int stamina;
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
        [ProtoMember(2)] public List<DefCurrency> currencies = new List<DefCurrency>();
    }

    /// <summary>
    /// Battle finish request: the result (BattleFinishType), the seconds played per field, each
    /// actor's battle score and, in a guild siege, the heroes each side lost (kill: the enemy's).
    /// </summary>
    [ProtoContract]
    public class C2S_PlayGameFinish : Extensible
    {
        [ProtoMember(1)] public int mapId;
        [ProtoMember(2)] public int playResult;
        [ProtoMember(3)] public List<int> playTimes = new List<int>();
        [ProtoMember(4)] public List<DefBattleStatActor> battleStats = new List<DefBattleStatActor>();
        [ProtoMember(5)] public int kill;
        [ProtoMember(6)] public int dKill;
    }

    [ProtoContract]
    public class S2C_PlayGameFinish : Extensible
    {
        [ProtoMember(1)] public int mapId;
        [ProtoMember(2)] public int playResult;
        [ProtoMember(3)] public List<DefReward> rewards = new List<DefReward>();
        [ProtoMember(4)] public List<DefDrop> drops = new List<DefDrop>();
        [ProtoMember(5)] public List<DefCurrency> currencies = new List<DefCurrency>();
        [ProtoMember(6)] public DefAccount account;
        [ProtoMember(7)] public DefPlayerTicket ticket;
    }
}
