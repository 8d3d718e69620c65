using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    public enum LoginType
    {
        LoginType_None      = 0,
        LoginType_Guest     = 1,
        HIVE_GUEST          = 1,
        LOGIN_HIVE10        = 2,
        GOOGLE_Plus         = 3,
        LOGIN_REVIEW        = 10,
        LOGIN_PROLOGUE      = 11,
    }

    /// <summary>
    /// The account as the login reply gives it.
    /// </summary>
    [ProtoContract]
    public class DefAccount : Extensible
    {
        [ProtoMember(1)] public ulong accountUid;
        [ProtoMember(2)] public string nickname;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int exp;
        [ProtoMember(5)] public int stamina;
        [ProtoMember(6)] public int maxHeroSlot;
        [ProtoMember(7)] public List<int> tutorials = new List<int>();
        [ProtoMember(8)] public ulong guildUid;
    }

    /// <summary>
    /// An owned hero.
    /// </summary>
    [ProtoContract]
    public class DefHero : Extensible
    {
        [ProtoMember(1)] public ulong heroUid;
        [ProtoMember(2)] public int heroId;
        [ProtoMember(3)] public int exp;
        [ProtoMember(4)] public int awakeLevel;
        [ProtoMember(5)] public int leaderSkill;
        [ProtoMember(6)] public int transCount;
        [ProtoMember(7)] public bool isLock;
        [ProtoMember(8)] public int awakePoint;
        // the awake skill of each awake slot and its grade
        [ProtoMember(9)] public List<int> awakeIds = new List<int>();
        [ProtoMember(10)] public List<int> awakeGrades = new List<int>();
    }

    /// <summary>
    /// One currency; type is a GDE_PriceType.
    /// </summary>
    [ProtoContract]
    public class DefCurrency : Extensible
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int value;
    }

    [ProtoContract]
    public class DefItem : Extensible
    {
        [ProtoMember(1)] public int itemId;
        [ProtoMember(2)] public int count;
    }

    /// <summary>
    /// First request of a session: signs in and opens the session.
    /// </summary>
    [ProtoContract]
    public class C2S_Login : Extensible
    {
        [ProtoMember(1)] public string id;
        [ProtoMember(2)] public string password;
    }

    /// <summary>
    /// isNewAccount asks for AccountRegister before AccountLogin. loginTypes lists the review and
    /// prologue login types that apply to the account (PlayInfo.SaveReviceList).
    /// </summary>
    [ProtoContract]
    public class S2C_Login : Extensible
    {
        [ProtoMember(1)] public ulong sessionId;
        [ProtoMember(2)] public uint sessionKey;
        [ProtoMember(3)] public bool isNewAccount;
        [ProtoMember(4)] public List<int> loginTypes = new List<int>();
    }

    [ProtoContract]
    public class C2S_AccountRegister : Extensible
    {
        [ProtoMember(1)] public string nickname;
    }

    [ProtoContract]
    public class S2C_AccountRegister : Extensible
    {
    }

    [ProtoContract]
    public class C2S_AccountLogin : Extensible
    {
    }

    /// <summary>
    /// The account snapshot taken into the lobby.
    /// </summary>
    [ProtoContract]
    public class S2C_AccountLogin : Extensible
    {
        [ProtoMember(1)] public DefAccount account;
        [ProtoMember(2)] public List<DefHero> heroes = new List<DefHero>();
        [ProtoMember(3)] public List<DefCurrency> currencies = new List<DefCurrency>();
        [ProtoMember(4)] public List<DefItem> items = new List<DefItem>();
        // the saved battle teams, as their saves were answered
        [ProtoMember(5)] public List<S2C_SaveBattleTeam> teams = new List<S2C_SaveBattleTeam>();
    }

    [ProtoContract]
    public class C2S_AccountChangePushOption : Extensible
    {
        [ProtoMember(1)] public int eventPush;
    }

    [ProtoContract]
    public class S2C_AccountChangePushOption : Extensible
    {
        [ProtoMember(1)] public int eventPush;
    }
}
