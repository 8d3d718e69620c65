using System;

/// <summary>
/// Values start at 0 after None, and Max stays last as the count of task kinds.
/// </summary>
public enum TutorialTaskType
{
    None = -1,

    Pause = 0,
    Resume,

    // Hero Image
    L_LoadHeroImage,
    R_LoadHeroImage,
    UnloadHeroImage,

    // Dialog
    L_OpendDialog,
    R_OpendDialog,
    CloseDialog,

    TouchObject,
    TouchButton,

    Drag,

    HighlightObject,
    HelpImage,


    OpenWindow,
    CloseWindow,
    OpenSubWindow,
    CloseSubWindow,

    WaitInputTouch,
    OpenMessageBox,
    CloseMessageBox,

    TutorialEnd,

    Max,
};

public enum TutorialTriggerType
{
    None = -1,

    Login,             // 로그인 시
    AccountLevelup,         // 유저 레벨업(리로드시엔 셋팅만..)
    ChangeGold,     // 골드 변경 시
    Rune,           // 룬 설정(리로드시엔 셋팅만..)

    BattleStart,    // 전투 시작 시
    Battle,         // 전투 중엔
    BattleEnd,      // 전투 완료시
    Reward,         // 보상이 뜰때(리로드시엔 셋팅만..)

    OpenWindow,
    OpenSubWindow,

    CloseWindow,
    CloseSubWindow,

    ReqEventID,
    ActiveSkill,

    RuneRecommend, // 룬 추천이 되었을때

    NotenoughStamina,

    End
}

public enum TutorialRequierType
{
    None = -1,

    Login,
    AccountLevel,
    Gold,
    EquipRune,
    ActorLevelup,
    ActorAwake,
    ActorCombine,

    ReqEventID,

    Energy,

    OpenWindow,
    OpenSubWindow,
    CloseWindow,
    CloseSubWindow,

    ClearMapID,
    CurMapID,
    TeamLevel,

    NotenoughStamina,
    ActiveWindow,

    Max,
}

/// <summary>
/// TutorialSKip (0x03) equals Progress and TutorialSkipAll combined, so its bit test matches either
/// one.
/// </summary>
public enum TutorialFlag
{
    None = 0,

    Progress = 0x01,
    TutorialSkipAll = 0x02,
    TutorialSKip = 0x03,

    /// <summary>
    /// End follows 0x03 and so equals 4.
    /// </summary>
    End
}
