/*
 * Holds the enums the HUD keys on: window identifiers, release stage, window sibling order, which
 * guild field an update touches, web mission kinds and acquire steps, star categories, and season
 * update bits. Most enums start from an explicit value and count up implicitly, so inserting an
 * entry renumbers every later one. SeasonUpdateFlag uses distinct bits, so its values can be OR-ed
 * together.
 */
using UnityEngine;

[System.Serializable]
public enum WindowType
{
    /// <summary>
    /// Unity stores serialized enum fields as integers, so reordering or inserting window types
    /// changes what saved values resolve to; none is -1, so adventure starts at 0.
    /// </summary>
    none = -1,

    adventure = 0,
    actorSelect,

    combatPrepare,
    lobbyBattleTeam,

    actorInfo,
    actorCombine,

    singleArenaPrepare,
    singleArenaDefense,


    dailyDungeon,
    singleArena,
    guild,
    shop,
    winReward,
    lose,
    singleArenaResult,
    mission,
    mailbox,

    expedition,
    expeditionPrepare,

    guildSiege,

    expeditionResult,
    dictionary,
    prologueMovie,
    expeditionLose,
    expeditionContinue,
    createNickName,
    teamArena,
    teamArenaPrepare,
    guildSiegeDefense,
    teamArenaMatch,
    teamArenaResult,
    runeWorkShop,
    otherPlayerLobby,
    otherPlayerActor,
    focusOnBoss,
    guildSiegePrepare,

    explorationPrepare,

    guildSiegeLobby,
    guildSiegeResult,
    roulette,

    specialDungeon,
    friend,
    randomShop,
    temple,

    help,

    delete7,

    alchemyWorkShop,

    explorationPreparelist,

    loading,

    loginWindow,
    teamArenaDefense,
	endlessTower,
	endlessTowerPrepare,

    guildRaid,
    guildRaidPrepare,
    guildRaidResult,

    singleArenaMinor,
    singleArenaMinorPrepare,
    singleArenaMinorDefense,
    singleArenaMinorResult,
	
    specialShop,
        
    worldteamArena,
    worldteamArenaPrepare,
    worldteamArenaMatch,
    worldteamArenaResult,
    worldteamArenaDefense,


        /// <summary>
        /// max follows the last window type; with none at -1 and the rest running from 0, max
        /// equals the number of real window types.
        /// </summary>
        max,
};

public enum ServiceType
{
    None,
    SoftRelease,
    Live
}

public enum WindowSibling
{
    sibling0,

    sibling1,

    sibling2 = 50,
}

public enum UpdateGuildInfoType
{
    All,                            // 전체 업데이트(기타 타입이 들어오면 이곳 처리)
    Activity,                       // 길드 활동력
    GuildName,                      // 길드 이름
    GuildDescription,               // 길드 소개
    GuildWarGrade,                  // 길드 전쟁 등급(이번시즌)
    GuildWarScore,                  // 길드 전쟁 점수(이번시즌)
    GuildWarRank,                   // 길드 전쟁 순위(이번시즌)
    GuildWarGradeLast,              // 길드 전쟁 등급(저번시즌)
    GuildWarScoreLast,              // 길드 전쟁 점수(저번시즌)
    GuildWarRankLast,               // 길드 전쟁 순위(저번시즌)
    GuildNotice,                    // 길드 공지사항
    GuildJoinType,                  // 길드 가입타입
    GuildMark,                      // 길드 마크
    GuildMemberLimit,               // 길드 인원 제한 수
    GuildMembers,                   // 길드 인원 숫자
    GuildDestroyState,              // 길드 해체 예약   
    GuildAttendece,                 // 길드 출석체크
}

public enum WebMissionKind
{
    None = -1,

    /// <summary>
    /// JmearuEvent is fixed at 12 and End at 13, so End is one past the only listed kind.
    /// </summary>
    JmearuEvent = 12,

    End = 13,
}

public enum WebMissionAcquireType
{
    None = -1,
    Search = 0,
    RewardRequset,
}


public enum StarType
{
    Actor,
    Window,
    Arena,
}

public enum SeasonUpdateFlag
{
    None = 0,

    /// <summary>
    /// None is 0 and the first flag is 0x02; for example, OpenGuildWarUI | Dispatch_GWarStartEvent
    /// gives 0x0C.
    /// </summary>
    Default_UpdateMyAttackMatchInfo = 0x02,
    OpenGuildWarUI = 0x04,
    Dispatch_GWarStartEvent = 0x08,
    Dispatch_GWarFinishEvent = 0x10,
}
