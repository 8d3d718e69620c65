/// <summary>
/// Small enums selecting rune or accessory tabs, mileage and probability views, and ranking types.
/// </summary>
public enum eHeroInfoInvenToggleType
{
    HIT_RUNE,
    HIT_ACC
}

public enum eMileageType
{
    MILT_ACTOR,
    MILT_ACCESSORY
}

public enum eProbablityToggleType
{
    PBT_ACTOR,
    PBT_ACCESSORY
}

public enum eToggleRankType
{
    TRT_NONE = -1,

    TRT_SINGLE,
    TRT_TEAM,
    TRT_MINER,
    TRT_WORLD
}
