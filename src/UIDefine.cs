/// <summary>
/// Defines the UI-side enums for dungeon list row kinds, sub-window identifiers, success-rank
/// types, special dungeon list kinds, and the index into UIMgr.uiListRoot. It also defines an empty
/// DungeonListItemData struct. Most enums count up implicitly from their first value, so inserting
/// an entry shifts every later number. Where a max or Max entry comes last, it equals the count of
/// the entries before it that start from 0.
/// </summary>
public enum DungeonListItemDataType
{
    Title,
    Contents,
    Max
}

/// <summary>
/// It has no fields, so every instance equals the default value.
/// </summary>
public struct DungeonListItemData
{

}

/// <summary>
/// Being serializable, fields of this type are saved by number, so an entry inserted above others
/// changes what existing saved values refer to.
/// </summary>
[System.Serializable]
public enum SubWindowType
{
    /// <summary>
    /// none is -1, so actorSlotExtend is 0.
    /// </summary>
    none = -1,

    actorSlotExtend,
    option,
    successRank,
    firstClear,
    runeEnhance,
    actorEquipItemInfo,
    actorHasItemInfo,
    cartoonRepeat,
    mailGain,
    adventureMap,
    runeAcquireInfo,
    actorAwake,
    expeditionReward,
    changeNickName,
    selectArena,
    friendRequestInfo,
    explorationReward,
    actorGrowup,
    user,
    promote,
    actorTooltip,
    actorMaxLevel,
    attendance,
    runeTooltip,
    findHeroDungeon,
    awakeInfo,
    heroDetailInfo,
    actorLevelUP,
    contentsNotice,
    sellList,
    stat,
    pushoption,
    dungeonDropInfo,
    newDifficulty,
    production,
    levelupPack,
    arenaReward,
    strong,
    combatResult,
    chat,
    contentsUnlock,
    stageUnlock,
    promoteRewardList,
    promoteReward,
    battleTeam,
    awakeReset,
    probablity,
    beginnerGift,
    buyActorInfo,
    buyRuneInfo,
    gamequit,
    assessment,
    hiveinterface,
    directionExploreStart,
    gamereview,
    missionClear,
    teamLevelUP,
    itemTooltip,
    runesetTooltip,
    arenaGradeUp,
    levelupPackGain,
    afterGift,
    teamMaxLevelExp,
    arenaTeamMacroSkill,
    leaderSkillSelect,
    specialGift,
    actorLeaderSkill,
    templePackage,
    specialScrollActorList,
    selectWorkShop,
    awakeSkillUpgrade,
    awakeSkillTooltip,
    
    guildSiegeAttackList,
    guildSiegeAttackMember,
    guildSiegeDefenseInfo,
    guildSiegeHistory,
    guildSiegeDefenseDetailInfo,
    guildSiegeMember,
    guildSiegeBattleStart,
    guildSiegeDeplyInfo,
    guildSiegeOther,
    guildSiegeFinalResult,
    guildSiegeBattleCondition,
    rewardRuneEquip,

    endlessTowerRankList,
    guildInfo,
    endlessTowerDropInfo,
    endlessTowerSuccessRank,
    endlessTowerStageInfo,

    actorPieceEvent,
    chatLanguageOption,
    repeatBattleNotice,
    buyRunePack,

    repeatBattleOption,
    gachaMileage,
    actorTransSkill,

    rewardCollection,
    Season2specialReward,
    sellrunetooltip,
    rankArena,
    explorationBatchClear,
    runeOptionChange,

    lobbyShopPack,


    heroDungeon,

    repeatBatchReward,
    anniversaryShop,

    accessoryTooltip,
    accessoryAcquireInfo,
    actorHasAccessoryInfo,
    actorEquipAccessoryInfo,
    sellaccessorytooltip,

    accPromote,
    runeEnhanceProb,
    runeCraftProb,
    rouletteResultPopup,
    /// <summary>
    /// max follows rouletteResultPopup, so it equals the number of sub-window types counted from
    /// actorSlotExtend = 0.
    /// </summary>
    max,
};

public enum SuccessRankType
{
    none                            = -1,
    rankActor                       = 0,
    rankTeam                        = 1,

    /// <summary>
    /// max is written explicitly as 2 to match the two ranks, so adding a rank also means moving
    /// max by hand.
    /// </summary>
    max                             = 2,
};

public enum SpeciaDungeonListItemType
{
    /// <summary>
    /// none is 0 here, unlike the -1 that most none entries in these files use.
    /// </summary>
    none = 0,
    special,
    raid,
    hero,
}

/// <summary>
/// UIMgr.uiListRoot 의 인덱스
/// </summary>
public enum eUIListRoot
{
    /// <summary>
    /// Window is 0, SubWindow 1 and Battle 2; Max is 3, the number of roots.
    /// </summary>
    Window,
    SubWindow,
    Battle,
    Max,
}
