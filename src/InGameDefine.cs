/// <summary>
/// End stays last so it equals the number of transmute kinds.
/// </summary>
public enum TranmuteType
{
    Rune,
    Essence_Fire,
    Essence_Water,
    Essence_Earth,

    End,
}

/// <summary>
/// Null covers a disassembly attempt with nothing selected, unlike the two shortage cases.
/// </summary>
public enum TransmuteLeakType
{
    None,               // 결핍없이 준비
    MaterialLeak,       // 재료부족
    CostLeak,           // 비용부족
    Null,               // 아무 것도 없이 분해 시도
}

public enum TooltipType
{ 
    Unknown,                        // 알려지지 않은 것
    Description,                    // 텍스트만 있는 설명
    TitleDescription,               // 타이틀 + 설명

    Actor,                          // 액터
    Rune,                           // 룬
    Item,                           // 아이템
    Skill,                          // 스킬
    SkillClose,                     // 스킬 튤팁_닫기
}

public enum TooltipLocalType
{
    Nomal,                          // 일반
    Grade,                          // 등급
    Cooltime,                       // 쿨타임
    Affect1,                        // 어펙트1
    Affect2,                        // 어펙트2
    AcquireDesc,                    // 획득방법 

    AwakeSkillUpgrade,              // 각성스킬 강화
}

/// <summary>
/// Powers of two, so a corner such as Top|Left (3) can be expressed; there is no Flags attribute.
/// </summary>
public enum TooltipAlignType
{
    None = 0,

    Top = 1,
    Left = 2,
    Right = 4,
    Bottom = 8,
}

public enum SkillFrom
{
    Actor = 0,
    Rune,
    Awake,
    Leader,
    Trans,
    Accessory,
}

/// <summary>
/// Group1 to Group5 sit directly after Teamleader (0), so they hold the values 1 to 5.
/// </summary>
public enum TeamGroupType
{
    None = -1,

    Teamleader = 0,
    Group1,
    Group2,
    Group3,
    Group4,
    Group5,

    TeamArena,
    TeamExpedition,
    TeamExploration,

    GuildWar,

    End,
}

/// <summary>
/// End stays last so it equals the number of list types from TopRank onward.
/// </summary>
public enum TeamArenaScrollListType
{
    None = -1,
    TopRank = 0,

    Record,
    Reward,
    End,
}

//제단 상점
public enum TempleCategoryType
{
    None = -1,
    ActorSummon,        // 액터 소환
    ActorFragmentSummon,// 액터 조각 소환
    ActorCombine,       // 액터 조각 조합
    Accessory,          // 악세사리 소환
}

public enum SpecialGiftType
{
    Type1 = 0,
    Type2,
    Type3,
    Type4,
    End,
}

/// <summary>
/// BeginTeleportHit is 0, and the other members follow in declaration order.
/// </summary>
public enum TELEPORT_HIT_TYPE
{
    BeginTeleportHit = 0,
    ToOriginalPosition,
    ToForwardOfTarget,
    ToBackwardOfTarget,
    DontMoveOnlyAttack,
}

/// <summary>
/// The current and next values are strings for display; the base values are floats.
/// </summary>
public struct abilityInfo
{
    public string abilityName;
    public string curability;
    public string nextability;
    public int curAbilityUpgrade;
    public float baseability;
    public float baseabilityRange;
}
