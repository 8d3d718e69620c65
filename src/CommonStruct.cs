using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 공용 Struct 정보
/// </summary>
public struct PurchaseInfo
{
    /// <summary>
    /// These are plain fields with no checks. Any of the strings may be null when the struct is
    /// default-initialised.
    /// </summary>
    public string pid;
    public int quantity;
    public string receipt;
    public string signature;
}
/// <summary>
/// 패치 이슈별 종류
/// </summary>
public enum PatchIssue
{
    /// <summary>
    /// None is 0 here, unlike the GDE enums that use -1. Other issues sit at explicit codes 1, 2 and
    /// 100.
    /// </summary>
    None,

    GameVersion = 1,

    UpdateRequired = 2,

    InvaidData = 100,
}
/// <summary>
/// 디스카운트 이벤트 EventType
/// </summary>
public enum GDE_EventType
{
    /// <summary>
    /// None is -1 so the first real event is 0. End is then the count of real events, 17 here. New
    /// events belong just before End so that count stays correct.
    /// </summary>
    None = -1, 

    EventMapExpUp, 

    EventMapGoldUp, 

    EventHeroDungeon, 

    EventDiscountStaminaScenario, 

    EventDiscountStaminaRaid, 

    EventDiscountStaminaHeroDungeon, 

    EventGachaActor, 

    EventDiscountStaminaAll,

    EventDiscountStaminaDaily,

    EventDiscountStaminaEndless,

    EventDiscountGoldRuneEquip,

    EventDiscountGoldRuneEnchant,

    EventMileage,

    EventDiscountGoldAccessoryEquip,

    EventDiscountGoldAccessoryEnchant,

    EventDiscountGemRuneOptionChange,

    EventDiscountGemRuneOptionChangeLock,

    End, 
}
/// <summary>
/// 원정대탐색 전장 종류
/// </summary>
public enum GDE_ExpeditionMapType
{
    None   =  -1, 

    Grassland , 

    Forest , 

    Sea , 

    Desert , 

    Temple , 

    Volcano , 

    End , 
}
/// <summary>
/// 전장 위치 (MapMobInfo 의 S1..S3). A dungeon boss stands in the first field.
/// </summary>
public enum GDE_FieldPosIndexType
{
    FrontBoss = 0,
}
/// <summary>
/// 가챠 타입
/// </summary>
public enum GDE_GachaType
{
    /// <summary>
    /// With None at -1 and End last, End is 2, the number of gacha types.
    /// </summary>
    None    = -1, 

    ActorGacha , 

    ItemGacha , 

    End , 
}
public enum GDE_GenActorType
{
    None    = -1,

    Friend,

    Enemy,

    End,
}
/// <summary>
/// 길드맴버 타입 DB 필드명과 통일
/// </summary>
public enum GDE_GuildMemberType
{
    /// <summary>
    /// None is -1 so the real ranks start at 0. GuildMaster is 0, and Member is 3.
    /// </summary>
    None    = -1, 

    GuildMaster , 

    SubMaster ,

    Officer,

    Member,

    End , 
}
/// <summary>
/// 아이템 타입
/// </summary>
public enum GDE_ItemType
{
    /// <summary>
    /// None is -1, so ActorFragment is 0. End equals 11, the number of real item types.
    /// </summary>
    None = -1, 

    ActorFragment , 

    RuneJewel , 

    RuneDust , 

    ActorSummon , 

    ActorSelect , 

    Essence , 

    ActorSummonFragment , 

    ActorTrans, 

    AccessorySummon,

    AccessorySelect,

    AccessorySummonFragment,

    End , 
}
/// <summary>
/// 메일 타입
/// </summary>
public enum GDE_MailType
{
    None = -1,

    Mail_Friend,

    Mail_Package,

    Mail_Stamina,

    Mail_GM,

    Mail_Event_Access,

    Mail_Event_Push,

    Mail_MontlyGem,

    Mail_Check_Attendance,

    Mail_BattleFriend_Gift,

    Mail_Arena,

    Mail_TeamArena,

    Mail_DailyReward,

    Mail_DailyGem1,

    Mail_DailyGem2,

    Mail_WebMission,

    Mail_GuildWar_Weekly_Reward,

    Mail_GuildWar_Attack_Reward,

    Mail_GuildWar_Defence_Reward,

    Mail_GuildWar_Defence_Individual_Reward,

    Mail_Guild_Attendance_Reward,

    Mail_Endlesstower_Event,

    Mail_NickName_Change,

    Mail_GuildRaid_Reward,

    Mail_MinorArena,

    Mail_WorldArena,

    End,
}
/// <summary>
/// 맵 타입
/// </summary>
public enum GDE_MapType
{
    /// <summary>
    /// None is -1, so Scenario is 0 and End is 19. New map types go before End so existing values
    /// stay as they are.
    /// </summary>
    None = -1, 

    Scenario, 

    Arena, 

    TeamArena, 

    Daily, 

    Expedition, 

    EndlessTower, 

    TypeLimit, 

    DungeonBoss, 

    GuildRaid,

    GuildSiege,

    Event,

    SpecialDungeon,

    HeroDungeon,

    Explore,

    Event_HeroDungeon,

    EndlessTowerBoss,

    ArenaMinor,

    AncientGodRaid,

    ArenaWorld,

    End,
}
/// <summary>
/// 미션 시기 종류
/// </summary>
public enum GDE_MissionDayType
{
    None    = -1, 

    Daily , 

    Weekly , 

    End , 
}
/// <summary>
/// 미션 종류
/// </summary>
public enum GDE_MissionType
{
    None    = -1, 

    Scenario , 

    Arena , 

    TeamArena , 

    DailyDungeon , 

    Expedition , 

    EndlessTower , 

    TypeLimit , 

    SingleRaid , 

    Gacha_Hero , 

    Gacha_Item , 

    Combine_Actor , 

    Enchant_Rune , 

    SpecialDungeon_Clear , 

    Friend_Battle , 

    Cost_Stamina , 

    Arena_Teamarena , 

    DailyClear , 

    PerfectClear , 

    ArenaMinor,

    End , 
}
/// <summary>
/// 패키지 타입
/// </summary>
public enum GDE_PackageBonusType
{
    None = -1,

    BonusExp,

    BonusGold,

    End,
}
/// <summary>
/// 보조 스킬 발동 조건 종류
/// </summary>
public enum GDE_PassiveProcType : int
{
    /// <summary>
    /// The explicit int base type does not change the numbering. None is -1 and Attack is 0.
    /// </summary>
    None = -1,

    Attack,

    Struck,

    StruckDamageBlock,

    NormalHit,

    NormalHitDamageBlock,

    AutoSkillFire,

    BadCondition,

    Kill,

    Death,

    StruckMovementBlock,

    StruckPhysic,

    StrucKMagic,

    UnderHP,

    HitCritical,

    StruckCritical,

    StruckDodge,

    StruckNormalHitBlock,

    Revive,

    SkillHit,

    NormalHitCritical,

    StartBattle,

    ActiveSkillFire,

    UnderMaxHP,

    End,
}
/// <summary>
/// 상점 화폐 종류
/// </summary>
public enum GDE_PriceType
{
    None = -1, 

    RealCash, 

    Gold, 

    Gem, 

    CashGem, 

    FriendshipPoint, 

    HonorPoint, 

    GuildPoint, 

    RuneDust, 

    Supply, 

    DungeonToken,

    ValorPoint,
    
    End, 
}
/// <summary>
/// 발사체 유형
/// </summary>
public enum GDE_ProjectileFireType
{
    None    = -1, 

    SingleTagetSingleFire , 

    SingleTargetMultiFire , 

    MultiTargetSingleFire , 

    MultiTargetMultiFire , 

    End , 
}
/// <summary>
/// 레어도 순서대로 
/// </summary>
public enum GDE_RareType
{
    /// <summary>
    /// Per the summary, members are in rarity order. Comparing the numeric values therefore
    /// compares rarity: Common &lt; Rare &lt; Boss.
    /// </summary>
    None = -1, 

    Common, 

    Rare,

    Boss,

    End , 
}
/// <summary>
/// 결과 획득 조건 종류
/// </summary>
public enum GDE_RepeatType
{
    None    = -1, 

    Once , 

    Repeat , 

    Chain , 

    End , 
}
/// <summary>
/// 결과 획득 조건 컨텐츠 종류
/// </summary>
public enum GDE_ReqContents
{
    None    = -1,

    PvP,

    Raid,

    PvE,

    End,
}
/// <summary>
/// 결과물 획득 조건의 영웅 속성 종류
/// </summary>
public enum GDE_ReqElement
{
    None    = -1,

    Fire,

    Water,

    Earth,

    Light,

    Dark,

    End,
}
/// <summary>
/// 보상 종류
/// </summary>
public enum GDE_RewardType
{
    /// <summary>
    /// None is -1, so Gold is 0. End counts the real reward types. New types go before End to keep
    /// the existing numbers unchanged.
    /// </summary>
    None = -1, 

    Gold, 

    Gem, 

    CashGem, 

    FriendshipPoint, 

    HonorPoint, 

    GuildPoint, 

    RuneDust, 

    Supply, 

    Actor, 

    Rune, 

    Item, 

    TeamExp, 

    GachaActor, 

    GachaItem, 

    SelectActor, 

    SelectItem, 

    ChangeName, 

    DailyGemPackage, 

    Stamina, 

    DungeonToken, 

    ValorPoint, 

    ArenaTicket, 

    TeamArenaTicket, 

    LevelUpPackagage ,

    GoldUp_Boost ,

    ExpUp_Boost ,

    DailyGem ,
    
    Package,

    RuneFixedAbility,

    RewardRandom,

    EndlessTowerTicket,

    ArenaMinorTicket,

    Mileage,

    ArenaWorldTicket,

    Accessory,

    GachaAccessory,

    SelectAccessory,

    End, 
}
/// <summary>
/// 룬 등급
/// </summary>
public enum GDE_RuneQualityType
{
    /// <summary>
    /// Grades run from Normal = 0 up to Legendary = 3, so a larger value means a higher grade.
    /// </summary>
    None    = -1, 

    Normal , 

    Superior ,

    Epic,

    Legendary,

    End , 
}
/// <summary>
/// 룬 종류
/// </summary>
public enum GDE_RuneType
{
    None    = -1, 

    Rune1 , 

    Rune2 , 

    Rune3 , 

    Rune4 , 

    End , 
}
/// <summary>
/// 상점 카테고리 종류 
/// </summary>
public enum GDE_ShopCategoryType
{
    None = -1, 

    Special,

    Gem,

    Gold,

    Actor,

    Arena, 

    SpecialDungeon,

    Guild,

    Etc,

    Item,

    Event ,

    Package ,

    RunePack ,

    Lobby,

    Contract,

    Growth,

    Accessory,

    BirthdayEvent,

    End,
}
/// <summary>
/// 상점 항목 타입 
/// </summary>
public enum GDE_ShopGoodsType
{
    None = -1, 

    GachaActor, 
    GachaMultipleActor,

    GachaItem, 

    Gold, 

    Gem, 

    DailyGemPackage, 

    ShopPackage, 

    Item, 

    ChangeName, 

    ActorSelect, 

    Actor,

    Rune,

    CashGem,

    LevelUpPackage ,

    OfferWall ,

    Stamina ,

    ArenaTicket ,

    RuneDust ,

    RunePackage , 

    AccessorySelect ,

    GachaAccessory ,

    End, 
}
/// <summary>
/// 랜덤상점 노출 조건
/// </summary>
public enum GDE_ShopRandomTriggerType
{
    None    = -1, 

    OpenShop , 

    ClearScenario , 

    OpenRuneCraft , 

    OpenArena , 

    End , 
}
public enum GDE_ShopSaleType
{
    None    = -1, 

    Hot , 

    New , 

    Sale ,

    Limit ,

    End,
}
/// <summary>
/// 월정액패키지 시즌 종류
/// </summary>
public enum GDE_ShopSeasonType
{
    None      = -1,
    SpecialPack,
    MonthlyPack,
    HolidayPack,
    End,
}
/// <summary>
/// 스킬 사용시 전개 타입
/// </summary>
public enum GDE_SkillCastType
{
    None    = -1, 

    Cast , 

    Focus , 
    LeaderSkill,

    TransSkill,

    End , 
}
/// <summary>
/// 스킬의 사용 방식 종류
/// </summary>
public enum GDE_SkillFireType
{
    None    = -1, 

    Melee , 

    Projectile,

    InstantRange,

    TeleportHit,

    End , 
}
/// <summary>
/// 스킬의 명중 타입
/// </summary>
public enum GDE_SkillHitType
{
    None = -1, 

    IgnoreDefense, 

    IgnoreElement, 

    MustHit, 

    MustCritical, 

    End, 
}
public enum GDE_SkillResultType
{
    None    = -1, 

    Heal , 

    Dispell , 

    Summon , 

    Pull , 

    KnockBack , 

    RushKnockBack , 

    LifeSteal , 

    LifeStealHealOther , 

    HealByMaxHP ,

    LifeStealByMaxHP,

    DispellNHeal ,

    EnergyRegen ,

    AddSkillCooltime ,

    HealByMyMaxHP ,

    GoodConditionSteal , 

    Attract , 
    
    EnergyStealByDamage ,

    GoodConditionBomb,

    AddActiveSkillCooltime , 

    End , 
}
public enum GDE_SkillType
{
    None    = -1, 

    Active , 

    Auto , 

    Passive , 

    PassiveProc , 

    End , 
}
/// <summary>
/// 지원스킬 종류
/// </summary>
public enum GDE_SupplyType
{
    None = -1,

    FirstAid,

    StunGrenade,

    Flare,

    End,
}
/// <summary>
/// 타겟 타입의 우선순위 종류
/// </summary>
public enum GDE_TargetPriorityType
{
    None    = -1, 

    Random , 

    Distance , 

    DistanceDesc , 

    TargetRange , 

    TargetRangeDesc , 

    TargetDefense , 

    TargetDefenseDesc , 

    TargetHP , 

    TargetHPDesc , 

    Element , 

    ElementDesc , 

    DistanceElement , 

    PrevTarget , 

    TargetAttackPower, 

    TargetAttackPowerDesc, 

    TargetMagicPower, 

    TargetMagicPowerDesc,

    End , 
}
/// <summary>
/// 스킬의 타겟 변수 종류 
/// </summary>
public enum GDE_TargetType
{
    None    = -1,

    Self,

    Friend,

    Enemy,

    End,
}
/// <summary>
/// 웹미션 항목 종류
/// </summary>
public enum GDE_WebMissionType
{
    None = -1, 

    AttendCount, 

    AttendRewardInfo, 

    CountPointTotalRemain, 

    CountPointSumClear, 

    CountPointCompleteReward, 

    RewardCountClearAll, 

    RewardCountRewardAll, 

    RewardPointUse, 

    RewardPointReq, 

    EventDropItem, 

    EventDBTeamLevel, 

    EventDBMapClear, 

    EventRuneEnchant, 

    EventRuneEquipSet, 

    EventHeroLevelUp, 

    EventHeroPromote, 

    EventHeroSummon, 

    EventTeamLevelUp, 

    EventMapClear, 

    EventMapStart, 

    EventFriendPointGift, 

    RewardCountReq, 

    EventFriendPointUse, 

    EventGoldUse, 

    EventStaminaUse, 

    CountSumReward, 

    EventGuildCreateReward, 

    EventGuildJoinReward, 

    QuizRewardPoint,

    RewardTotalPointUse,

    EventBattlePoint,

    GuildWarWin, 

    GuildWarLose, 

    CountSumPoint, 

    CountReq, 

    EventItemUse,

    EventMissionClear,

    EventHeroCombine ,
    EventHeroGradeObtainPoint ,
    EventHeroGradeFragmentObtainPoint ,

    EventHeroGradeAboveObtain,

    EventProbWebMissionItem,

    RewardPointUseWebItem,

    RewardCountRef,

    CompleteCount,

    EventVisit,

    EventFriendPointGive,

    EventFriendHeroRent,

    EventDiceARoll,
    EventDiceCharacter,
    EventDiceReward,

    CountSumComplete,

    EventMapStartPVP,

    EventMapStartRaid,

    EventGradeLevelUp,
    EventHeroAwake,
    EventHeroTrance,

    MultipleRewardPointUse,

    End, 
}
/// <summary>
/// 세계관 종류
/// </summary>
public enum GDE_WorldMapType
{
    None    = -1, 

    /// <summary>
    /// The Korean word under each member is a note written in the file beside it. It does not
    /// affect the value.
    /// </summary>
    Decain , 
    //폐허
    Trillion , 
    //천개의
    Aita , 
    //이타
    Shaha , 
    //샤하
    HolyGround , 
    //성스러운
    Bellasia , 
    //벨라시아
    End , 
}
/// <summary>
/// The members have no explicit values, so they are numbered 0 to 8 in the order listed.
/// </summary>
public enum GWarSeasonUpdate
{
    Register,
    Reserved,
    DefenseEntryCount,
    Reset,
    Round,
    Win,
    Season,
    Grade,
    Score,
    DefenseTeamInfo,
    EntryDefenseMember,
}
/// <summary>
/// 가챠 스테이트
/// </summary>
public enum GachaState
{
    None,

    idle,

    Gacha,

    Finish,

    Continue,
}
/// <summary>
/// 게임 접속 서버 타입 
/// </summary>
public enum GameServerType
{
    /// <summary>
    /// Unknown is -1 and Dev is pinned to 0, so the remaining servers count up from 1. Moving a
    /// member changes the number of every server after it.
    /// </summary>
    Unknown = -1,
    Dev = 0, //개발
    Dev_InQA, //개발 QA용
    Dev_QA, //국내 서버 QA용
    Alpha, //알파 
    Alpha_InQA, //알파 서버 QA용    
    Beta, //베타
    Beta_InQA, //베타 서버 QA용
    Beta_QA, //알파서버 QA용
    IOS_TEST,// IOS Store 연동 테스트용
    Real_QA,//운영 서버 QA용
    Global,//글로벌
    Global2,//글로벌2
    Global3,
    GlobalZ,//GlobalZ
    Korea,//한국
    Japan,//일본
    China,//중국
    Asia,//아세아
    /// <summary>
    /// End sits one past the last server, so it can act as the count of server types when loops or
    /// arrays are sized by it.
    /// </summary>
    End
}
/// <summary>
/// GameSlot 종류
/// </summary>
public enum GameSlotType
{
    /// <summary>
    /// Unknown is pinned to 0, so a default-initialised GameSlotType field reads as Unknown.
    /// </summary>
    Unknown = 0,

    ActorSlot,

    ActorCardSlot,

    RuneCardSlot,

    RuneSlot,

    ItemSlot,

    GuildMarkSlot,

    CombineSlot,

    AccessoryCardSlot,

    AccessorySlot,



    /// <summary>
    /// TotalList slots jump to 100, which keeps them out of the range of the ordinary slots above.
    /// Ordinary slots can grow up to 99 without colliding with them.
    /// </summary>
    TotalList_ActorCardSlot = 100,

    TotalList_ActorSlot,

    TotalList_AccCardTotallist,
}
enum GrowupListSortType
{
    level,

    exp,

    combat,

    get,

    grade,
}
/// <summary>
/// 길드가입 수락 종류
/// </summary>
public enum GuildJoinAcceptState
{
    Request,

    Accepted,

    Cancel,
}
/// <summary>
/// 길드로그 보여줄 때 정리하는 종류
/// </summary>
public enum GuildLogTypeCL
{
    System,

    Post,

    End,
}
/// <summary>
/// 길드멤버 정렬 순서 
/// </summary>
public enum GuildMemberAlignType
{
    Contribution, //이번주 길드활동
    ContributionDesc, //이번주 길드활동

    TotalContribution,
    TotalContributionDesc,

    End,
}
/// <summary>
/// 길드 점령전 지역 종류
/// </summary>
public enum GuildSiegeAreaType
{
    Area1,

    Area2,

    Area3,

    Area4,

    Area5,

    End,
}
/// <summary>
/// 길드 점령전 멤버 셋팅 조건 
/// </summary>
public enum GuildSiegeMemberSettingType
{
    Attack, 

    Defence,
}
/// <summary>
/// 길드워 진행 타입
/// </summary>
public enum GuildWarType
{
    /// <summary>
    /// Numbering starts at 1, so 0 is not a named GuildWarType. A default-initialised field
    /// therefore matches no member.
    /// </summary>
    DefenseWin = 1,
    DefenseLose,
    Win,
    Lose,
}
public enum HasAccessoryType
{
    None,

    PromoteType,

    EnhanceType,

    End
}
/// <summary>
/// 영웅 성장 전 정보
/// </summary>
public struct HeroBeforInfo
{
    /// <summary>
    /// These fields hold values from before growth so the result screen can compare old and new
    /// stats.
    /// </summary>
    public int beforLevel;
    public int beforCombat;
    public int beforAwakeLevel;
}
/// <summary>
/// 영웅 포탈에서 각도별 보여주는 상세 정보
/// </summary>
public enum HeroInfoType
{
    Sell,

    Growup,

    Promote,

    Profile,

    WideActorList,

    Transcend,
    
    AccessoryPromote,

    AccessoryEnchant,

    Summary,
}
/// <summary>
/// 타격 타입
/// </summary>
public enum HitType
{
    Miss,

    Dodge,

    Critical,

    Normal,

    Block,

    Absorb,

    Immune,

    ImmuneForceMove,

    ImmuneCC,
        
    Heal,

    Reflection,

	End,
}
public enum HiveState
{
    /// <summary>
    /// States come in Try, Ing and End triples for each step. Start is 0, so a default-initialised
    /// field reads Start. Within a triple the values are consecutive, for example Initialize_Try =
    /// 1, Initialize_Ing = 2 and Initialize_End = 3.
    /// </summary>
    Start = 0,
    Initialize_Try,
    Initialize_Ing,
    Initialize_End,

    SocialShow_Try,
    SocialShow_Ing,
    SocialShow_End,

    /// <summary>
    /// AutoLogin has an extra TryForce state ahead of Try and ends in one of Success, Fail or Stop
    /// after End. Because of them, every later member sits four higher than the triple pattern
    /// alone would give.
    /// </summary>
    AutoLogin_TryForce,
    AutoLogin_Try,
    AutoLogin_Ing,
    AutoLogin_End,
    AutoLogin_Success,
    AutoLogin_Fail,
    AutoLogin_Stop,

    /// <summary>
    /// SelectLogin also has an extra state ahead of Try. It shifts the numbers of all later members
    /// by one more.
    /// </summary>
    SelectLogin_Req_Vid_Info_To_GameServer,
    SelectLogin_Try,
    SelectLogin_Ing,
    SelectLogin_End,

    LoginFullBanner_Try,
    LoginFullBanner_Ing,
    LoginFullBanner_End,

    HiveUserInfo_Try,
    HiveUserInfo_Ing,
    HiveUserInfo_End,

    HiveCoupon_Try,
    HiveCoupon_Ing,
    HiveCoupon_End,

    GameServerLogin_Try,
    GameServerLogin_Ing,
    GameServerLogin_End,

    InappPurchase_Try,
    InappPurchase_Ing,
    InappPurchase_End,

    InappFinish_Try,
    InappFinish_Ing,
    InappFinish_End,

    GuestToHiveLogin_Try,
    GuestToHiveLogin_Ing,
    GuestToHiveLogin_End,

    Logout_Try,
    Logout_Ing,
    Logout_End,
}
public interface IActorDataHandler
{
    ActorDataList GetActorDataList();

    void NotifyChangedActorDataList();
}
/// <summary>
/// 로비 엑터쪽에 Interface
/// </summary>
public interface IActorHandle
{
    void Awake(); //초기화

    void Destory(); //Clear 처리

    bool Init();
    void Release();
    void Update(float _delta_time); //업뎃
}
/// <summary>
/// 영웅 상세정보 윈도우
/// </summary>
public interface IActorInfoGroupWindow
{
    void OpenWindow(); //창띄우기
    void CloseWindow(); //창닫기
}
/// <summary>
/// 마일리지를 처리하는 mono가 가져야될 Interface
/// </summary>
public interface IMileageHandler
{
    void UpdateMilage(int mileage, int minmileage, int maxmileage, eMileageType _mileType);
}
public interface IPetFSMInterface
{
    void OnEnter();
    void OnRelease();
    void OnFinsh();
}
public interface ISpecialInterface
{
    void OnEnter();

    void OnExcute();

    void Init();
}
/// <summary>
/// 영웅 속성간의 상성관계
/// </summary>
public enum InfluenceType
{
    /// <summary>
    /// Each member names an attacker element first and a defender element second. For example
    /// Fire_Earth and Earth_Fire are separate members.
    /// </summary>
    None, 

    Fire_Earth, 
    Fire_Water, 

    Water_Fire, 
    Water_Earth, 

    Earth_Water, 
    Earth_Fire, 

    Light_Dark, 
    Dark_Light, 
}
public enum LanguageType
{
    /// <summary>
    /// English is pinned to 0, so a default-initialised LanguageType reads as English, not Unknown.
    /// </summary>
    Unknown = -1,

    English = 0,

    Korean,

    Japanese,

    ChineseSimplified,

    ChineseTraditional,

    French,

    German,

    Russian,

    Thai,

    Global,

    /// <summary>
    /// End follows Global. Its value equals the number of languages from English to Global, which
    /// is 11.
    /// </summary>
    End,
}
public enum LevelUpPacakgeAlignType
{
    Reward,

    None,

    Receive,
}
struct LimitItemInfo
{
    public int product_id;
    /// <summary>
    /// The reset time is stored as a long tick count. It is not held as a DateTime.
    /// </summary>
    public long last_reset_tick;
    public int count;
}
enum LoadDataType
{
    Binary,

    Json,
}
public enum LoadIntroType
{
    None,
    Login,
    Intro,
}
/// <summary>
/// LoadPage 종류 
/// </summary>
[Serializable]
public enum LoadPageType
{
    None, 

    LoadPage_Intro  , 

    LoadPage_Normal, 

    LoadPage_Fade, 

    LoadPage_Lobby ,

    LoadPage_Effect,
}
/// <summary>
/// LoadPage에서 처리할 Task 종류
/// </summary>
[Serializable]
public enum LoadTaskType
{
    Initialize , 

    PatchInit , 

    PatchLoad , 

    System , 

    Scene , 

    Cache , 

    Prefab , 

    Custom , 

    End , 
}
/// <summary>
/// 로비에서 Actor의 State 타입
/// </summary>
public enum LobbyActorStateType
{
    Unknown, 

    Idle, 

    AniLoop, 

    Click, 

    PrepareBattle, 

    EnterBattle, 
}
/// <summary>
/// 로비에서 보여주는 환경 종류
/// </summary>
public enum LobbyEnvType
{
    Unknown = 0,

    Default,

    Default_Lite,

    Sample,

    Dictionary,

    Temple,

    Prepare,

    BuyActor,

    Arena_Prepare, 

    EndlessTower_Prepare,
    
    Halloween,

    Christmas,

    Summer,
}
public enum LobbyExtendAreaType
{
    CombatPrepare,
    Dictionary,
    Temple,
    ActorInfo,
    BuyActor,
    CombatExplorePrepare,
    Default_Lite,
    End,
}
/// <summary>
/// 로비 메뉴 활성화 종류 
/// </summary>
public enum LobbyMenuCondType
{
    /// <summary>
    /// None is 0, so a default-initialised field means neither Disable nor Unlock.
    /// </summary>
    None = 0,
    Disable,
    Unlock,
}
public enum LobbyThemeType
{
    Unknown = 0,
    Default,
    Halloween,
    Christmas,
    Summer,
    /// <summary>
    /// Max follows the last theme and is one past Summer (value 5).
    /// </summary>
    Max,
}
public enum LobbyViewMoveType
{
    Left,
    Right,
}
public enum LobbyViewType
{
    None = 0,
    Default,
    Default_FixedCamera,
    Default_Window,
    CombatPrepare,
    Dictionary,
    ActorInfo,
    Temple,
    BuyActor,
    CombatExplorePrepare,
}
/// <summary>
/// 로컬라이징 Command 종류
/// </summary>
public enum LocalizeCmdType
{
    /// <summary>
    /// The text after each member describes how the command is written in localized strings. The
    /// members themselves carry only their position.
    /// </summary>
    text, //키값 없이 텍스트를 . text=출력할 텍스트

    param, //키값 본문에 채워 넣을 파라미터. {{param 파라미터숫자(1,2,3...)} {제목에서만 사용가능한 파라미터 랜덤숫자(5~60)}

    key, //키값. key=DB에 추가된 키값등록 내용 -> 본문 텍스트 뒤에만 붙이면 본문 내용까지 다른 언어로 출력됩니다.

    kr,

    enter,

    outline,

    End,
}
#region Macro
/// <summary>
/// 매크로 설정시 필요한 발동 조건 종류
/// </summary>
public enum MacroType
{
    PlaySkill,

    Defense,
}
#endregion
public enum MaillToggleType
{
    all,

    friendPoint,

    end,
}
public enum MapRewardAdventureType
{
    Scenario,

    Dungeon,
}
/// <summary>
/// PoolManager 할당 타입
/// </summary>
public enum Mask
{
    /// <summary>
    /// Members are spaced 100 apart, so each category starts its own block of numbers. For example
    /// Actor covers 300 up to 399, before Rune starts at 400. A new category should take the next
    /// multiple of 100 (1400) so the blocks stay apart.
    /// </summary>
    Common = 0, 

    Login = 100,

    Account = 200, 

    Actor = 300, 

    Rune = 400, 

    Item = 500, 

    Team = 600, 

    Shop = 700, 

    Battle = 800, 

    Supply = 900, 

    Friend = 1000 ,

    Explore = 1100 ,

    Assessment = 1200,

    Accessory = 1300 ,
}
public enum MaxActorAwakeLevel
{
    /// <summary>
    /// Max is the only member, and it exists to hold the number 5 as a constant. Cast it to int to
    /// compare against an awake level.
    /// </summary>
    Max = 5,
}
/// <summary>
/// 메세지 윈도우가 가진 버튼 종류
/// </summary>
public enum MessageButtonType
{
    None = -1, 

    OK, 

    OK_CANCEL, 

    YES_NO, 
    
    ACCEPT_REFUSE,

    THIRD,
}
public enum MissionAlignType
{
    Reward,

    None,

    Receive
}
public enum MissionCategoryType
{
    dailyMission,
    weeklyMission,
    mission,
	/// <summary>
	/// max is the last member. Its value, 3, equals the number of mission categories.
	/// </summary>
	max,
}
public enum MissionItemFlag
{
	None,
	Reward,
	Receive
}
/// <summary>
/// 모델의 Highlight 효과 바뀌면서 타입 추가되는 중(갯수 바뀌니 주의)
/// </summary>
public enum ModelHighlightType
{
    None, 

    Outline,

    Light,
}
public enum MoviePlayFromType
{
    /// <summary>
    /// The comments say where playback was started from, namely after the intro logo or after the
    /// prologue.
    /// </summary>
    Logo,	//인트로 로고 다음에
    Prologue,//프롤로그 다음에

	Replay,
}
public enum NetState
{
    AccountLogout,

    AccountLogin,

    AccountRegister,

    Lobby,

    Battle,

    PVP,

    Expedition,

    OtherPlayerLobby,

    GuildSiege,
}
public enum NickNameType
{
    none = 0,

    shop,

    mail,
}
public enum NumberViewType
{
    Integer,

    One_decimal_point,

    Two_decimal_point,

    Three_decimal_point , 
}
public enum OtherPlayerLobbyType
{
    Normal,

    Arena,

    TeamArena,

    GuildWar,

	ArenaMinor,

	WroldTeamArena,
}
/// <summary>
/// 발사체 FLY Type
/// </summary>
public enum PROJECTILE_FLY_TYPE
{
    /// <summary>
    /// Each value is written out explicitly, so reordering the lines does not change the number
    /// stored for a fly type.
    /// </summary>
    DIRECT              = 0, //직선형
    DIRECT_PENETRATION  = 1, //관통형
    BEZIER              = 2, //유도형 
    TOP_DOWN            = 3, //뭉치형
    STEPPING_TARGET     = 4, //순차형
}
public enum PROJECTILE_LOAD_RESULT
{
    Success,

    NotFoundProjectileFile,

    Failed_Small_FileSize,

    Failed_OverVersion,

    Failed_Nothing_OldVersion_Load_Function,

    Failed_CrashBinary,

    Failed_CrashJsonFile,

    Failed_JsonParseError,
}
public enum PROJECTILE_STATE
{
    /// <summary>
    /// Projectile states are listed in the order READY, SHOOT, FLY, REMOVE.
    /// </summary>
    READY, 

    SHOOT,

    FLY,

    REMOVE
}
/// <summary>
/// 패키지 타입 종류
/// </summary>
public enum PackageType
{
    None = 0,

    Special,

    Monthly,

    HolyDay,

    End,
}
public enum PoolIconType
{
    None = -1, 

    UI_Icon_Actor, 

    UI_Icon_Skill, 

    UI_Icon_Item, 

    UI_Icon_Rune, 

    UI_Icon_Shop, 

    UI_Icon_Common_First, 

    UI_Icon_Star, 

    UI_Icon_Tutorial, 

    UI_Icon_Condition, 

    UI_Icon_SpecialDungeon, 

    UI_Icon_GuildRaid,

    UI_Icon_Etc,

    UI_Icon_Accessory,

    End, 
}
public enum PoolObjType
{
    None = -1, 

    ActorComponent, 

    ActorModel, 

    Effect, 

    Effect_Affect, 

    Effect_Awake, 

    Projectile, 

    SoundComponent, 

    EffectSound, 

    Voice, 

    BGM, 

    LobbyActorBase, 

    ModelETC, 

    TooltipUI, 

    BattleUI, 

    CartoonComponent, 

    Cartoon,

    ChatUI, 

    Environment, 

    Sequence,

    MsgBox,

    ServerSelect,

    UI_Effect,

    End , 
}
/// <summary>
/// 후처리 효과 종류
/// </summary>
[Flags]
public enum PostEffectFlag
{
    /// <summary>
    /// The [Flags] values are single bits, so effects combine with |. For example Blur | Bloom is 2
    /// | 4 = 6. None is 0 so it can mean "no effect" in a test like (flags &amp; X) != 0. A new
    /// member needs the next free bit (1 &lt;&lt; 9), never a value that overlaps an existing one.
    /// </summary>
    None            = 0, 

    /// <summary>
    /// Each member occupies its own bit from 0 to 8. The whole set fits in the low 9 bits of the
    /// int.
    /// </summary>
    MotionBlur      = 1 << 0, 

    Blur            = 1 << 1, 

    Bloom           = 1 << 2, 

    Grayscale       = 1 << 3, 

    Fisheye         = 1 << 4, 

    Vortex          = 1 << 5, 

    SunShafts       = 1 << 6, 

    Antialiasing    = 1 << 7, 

    Fade            = 1 << 8 , 
}
public enum PreviewAbilType
{
    Strength,

    Agility,

    Inteligence,

    Stamina,

    Defense,

    Resist,

    AttackPower,

    MagicPower,

    CriticalRatio,

    MaxHP,

    CriticalDamageRate,

    HasteRate,

    DodgeRate,

    HitRate,

    MoveSpeedRate,

    FinalMoveSpeed,

    LifeStealRate,

    PhysicalDamageRate,

    MagicalDamageRate,

    HealRate,

    EnergyRegenRate,

    CombatPower,

    BuffElement,


    ArmorPenetration,

    PvPRatioDamage,

    PvPRatioDamageReduction,

    RatioResistCritical,

    RatioCritDamReduction,


    PhysicSkillPower,

    MagicSkillPower,

    RatioResistCCReduction,

    RatioResistDispell,

    End,
}
/// <summary>
/// 발사체 저장 구조체
/// </summary>
public struct ProjectileSaveInfo
{
    public string sHitEffectName;
    public Vector3 vEffectOffsetPos;
    public Vector3 vEffectOffsetRot;
    public float fHitEffectDontAdjustmentPosition;

    public string sHitEffectName_second;
    public Vector3 vEffectOffsetPos_second;
    public Vector3 vEffectOffsetRot_second;
    public float fHitEffectDontAdjustmentPosition_second;


    /// <summary>
    /// Sound and bone types are stored here as strings. They are not enum values, so a misspelled
    /// name is not caught when compiling.
    /// </summary>
    public string sHitSoundName; //Sound_Attack01 , 
    public string sSoundSyncBundleType; //SOUND_SYNC_BUNDLE_TYPE , common ,actor ,voice

    /// <summary>
    /// The fly type is also kept as a string name and not as PROJECTILE_FLY_TYPE.
    /// </summary>
    public string sFlyType;
    public float fFlySpeed;
    public float fRemoveDelayTime; //발사체 없애기전 지연시간
    
    public string sShooterBoneType; //GDE_RootBoneType
    public Vector3 vShooterOffsetPos;

    public string sVictimBoneType; //GDE_RootBoneType
    public Vector3 vVictimOffsetPos;

    public bool isTargetForword;
    /// <summary>
    /// copy_count, copy_time_range and copy_place_range describe repeated copies of the projectile
    /// across time and position.
    /// </summary>
    public int copy_count;
    public float copy_time_range;
    public Vector3 copy_place_range;
}
/// <summary>
/// [신규 타입]push 할경우 여기서 버스.
/// </summary>
[Serializable]
public enum PushType
{
    /// <summary>
    /// Push types start at 10000, which keeps their numbers apart from small integer codes. Members
    /// after none count up from there, for example singleStamina = 10001 and pvpStamina = 10002.
    /// </summary>
    none = 10000,
    singleStamina,
    pvpStamina,
    pvpevent,
    explore,
    ancientDugeonOpen,
    end,
}
/// <summary>
/// RankActorData and RankFormationData group their lists by difficulty. Their infoList starts as
/// null until it is assigned.
/// </summary>
struct RankActorData
{
    public GDE_DifficultyType diffType;

    public List<RankActorInfo> infoList;
}
public struct RankActorInfo
{
    public int actorID;

    /// <summary>
    /// successPer is a float rate kept per actor.
    /// </summary>
    public float successPer;
}
struct RankFormationData
{
    public GDE_DifficultyType diffType;

    public List<RankFormationInfo> infoList;
}
public struct RankFormationInfo
{
    /// <summary>
    /// A struct's List field is a reference. Copying the struct shares the same list, and a default
    /// value holds null.
    /// </summary>
    public List<int> actorIDList;
}
public enum ResistType
{
    None, 

    ResistBadCondition, 

    ResistGoodCondition, 

    ResistCC, 

    ImmuneCC, 

    CantResist, 
}
public enum ResourceType
{
    Unknown = 0,
    Localize,
    Font,
    BGM,
    LoadPage,
    LocalizeExcept,
    UI,
    Logo,
    CartoonComponent,
    Cartoon,
	Movie,
    End
}
/// <summary>
/// 보상 쪽 상자류 Status(보상 끝나면 자동으로 반환)
/// </summary>
public enum RewardObjectStep
{
    /// <summary>
    /// Per the summary, the box returns automatically when the reward finishes. Steps run Idle,
    /// then Move, then Open.
    /// </summary>
    None = -1, 

    Idle, 

    Move, 

    Open, 

    End, 
}
public enum RuneEquipSlot
{
    Weapon, 

    Armor, 

    Helmet, 

    Accessory, 

    End, 
}
/// <summary>
/// 사운드 SyncBundle 의 종류
/// </summary>
public enum SOUND_SYNC_BUNDLE_TYPE
{
    /// <summary>
    /// The numbers are explicit. Common being 0 means a default-initialised field selects Common.
    /// </summary>
    Common = 0, 

    Actor = 1, 

    Voice = 2, 
}
public struct ScenarioIconData
{
    public int scenarioID;

    public bool isUnLock;

    public bool isOn;

    public bool isClearHell;
}
public enum ScoreActorType
{
    Player,
    Enemy,
}
/// <summary>
/// Unity can serialize this struct and show it in the Inspector. Renaming a field drops the values
/// already stored under the old name.
/// </summary>
[Serializable]
public struct ScreenEffectData_BackgroundEffect
{
    public string effectName;

    public GameObject[] bgGroup;

    public float transTimeExecute;

    public float transTimeUndo;

    public float fixedTime;
}
 /// <summary>
 /// This is serialized like the background effect struct, so renaming fields loses stored values.
 /// </summary>
 [Serializable]
 public struct ScreenEffectData_ColorChange
 {
    public Color ambientColor;
    
    public float transTimeExecute;

    public float transTimeUndo;

    public float fixedTime;
 }
