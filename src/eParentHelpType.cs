/// <summary>
/// Help categories by game feature, numbered upward from ACTOR = 0.
/// </summary>
public enum eParentHelpType {
    ACTOR,
    RUNE,
    ACCESSORY,
    EXPLORATION,
    ARENA,
    EXPEDITION,
    DAILY_DUGEON,
    SPECIAL_DUGEON,
    HERO_HUGEON,
    GUILD,
    GUILDWAR,
    GUILDRAID,
    EDLESSTOWER
}
