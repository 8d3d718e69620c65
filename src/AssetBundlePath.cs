/*
 * Maps asset bundle enum values to bundle name strings. The constants hold the names, grouped by
 * content area. Two GetPath overloads switch over AssetBundleSceneType and AssetBundleType and
 * return the matching constant. Returned names are relative, such as "Scenes/Login" or
 * "UI/Icons/Skill", and never include ROOT_PATH or ASSET_BUNDLE_PATH. Any enum value without a
 * case yields string.Empty rather than an exception, so a new bundle needs both a constant and a
 * case before GetPath can return it.
 */
using UnityEngine;

public class AssetBundlePath
{
    // ASSET BUNDLE
    public const string ASSET_BUNDLE_PATH = "PolAsset/";
    /// <summary>
    /// Same folder as ASSET_BUNDLE_PATH, placed under the project's Assets directory and written as
    /// a separate literal, so editing one does not change the other.
    /// </summary>
    public const string ROOT_PATH = "Assets/PolAsset/";

    // Scene
    public const string ASSET_BUNDLE_SCENE_PATH = "Scenes/";
    public const string ASSET_BUNDLE_SCENE_LOGIN = "Scenes/Login";
    public const string ASSET_BUNDLE_SCENE_BATTLE = "Scenes/Battle";
    public const string ASSET_BUNDLE_SCENE_COMMON = "Scenes/Common";
    /// <summary>
    /// The constant name reverses the word order of its value "Scenes/LobbyAlways"; GetPath reaches
    /// it through AssetBundleSceneType.LobbyAlways.
    /// </summary>
    public const string ASSET_BUNDLE_SCENE_ALWAYS_LOBBY = "Scenes/LobbyAlways";
    public const string ASSET_BUNDLE_SCENE_LOBBY = "Scenes/Lobby";
    public const string ASSET_BUNDLE_SCENE_GUILD = "Scenes/Guild";
    public const string ASSET_BUNDLE_SCENE_EXPLORATION = "Scenes/Exploration";
    public const string ASSET_BUNDLE_SCENE_ARENA = "Scenes/Arena";
    public const string ASSET_BUNDLE_SCENE_TEAMARENA = "Scenes/TeamArena";
    public const string ASSET_BUNDLE_SCENE_EXPEDITION = "Scenes/Expedition";
    public const string ASSET_BUNDLE_SCENE_RAID = "Scenes/Raid";
    public const string ASSET_BUNDLE_SCENE_ADVENTURE = "Scenes/Adventure";
    public const string ASSET_BUNDLE_SCENE_ACTORINFO = "Scenes/ActorInfo";
    public const string ASSET_BUNDLE_SCENE_DICTIONARY = "Scenes/Dictionary";
    public const string ASSET_BUNDLE_SCENE_CHAT = "Scenes/Chat";
    public const string ASSET_BUNDLE_SCENE_TUTORIAL = "Scenes/Tutorial";
    public const string ASSET_BUNDLE_SCENE_ENDLESSTOWER = "Scenes/EndlessTower";

    // Game
    public const string GAME_BIN_DATA = "GameBinData";
    public const string LOCALIZE = "Localize";
    public const string FONT = "Font";
    public const string ANI_SYNC = "AnimSyncData";
    public const string PROJECTILE_INFO = "ProjectileInfoData";

    // Actor
    public const string ACTOR_COMPONENT = "ActorComponent";
    public const string ACTOR_MODEL = "ActorModel";
    /// <summary>
    /// Plural "Effects" here, unlike the singular "UI/Effect" used for UI_EFFECT; the two are
    /// separate bundles selected by AssetBundleType.Effects and AssetBundleType.UI_Effects.
    /// </summary>
    public const string EFFECT = "Effects";
    public const string EFFECT_AFFECT = "Effect_Affect";
    public const string EFFECT_AWAKE = "Effect_Awake";
    public const string PROJECTILE = "Projectiles";

    // Sound
    public const string SOUND_PATH = "Sounds/";
    public const string SOUND_COMPONENT = "Sounds/SoundComponent";
    public const string SOUND_COMMON = "Sounds/SoundCommon";
    public const string SOUND_ACTOR = "Sounds/SoundActor";
    public const string SOUND_UI = "Sounds/SoundUI";
    public const string SOUND_VOICE = "Sounds/SoundVoice";
    public const string BGM = "BGM";

    // Model ETC
    public const string MODEL_ETC = "ModelETC";

    // Cartoon
    public const string CARTOON_PATH = "Cartoon/";
    /// <summary>
    /// Unlike the other cartoon entries, the component bundle has no "Cartoon/" prefix.
    /// </summary>
    public const string CARTOON_COMPONENT = "CartoonComponent";
    /// <summary>
    /// Numbered cartoon bundles run from 0 to 20, and each is mapped from the AssetBundleType
    /// member with the same number; for example, Cartoon7 returns "Cartoon/Cartoon7".
    /// </summary>
    public const string CARTOON_0 = "Cartoon/Cartoon0";
    public const string CARTOON_1 = "Cartoon/Cartoon1";
    public const string CARTOON_2 = "Cartoon/Cartoon2";
    public const string CARTOON_3 = "Cartoon/Cartoon3";
    public const string CARTOON_4 = "Cartoon/Cartoon4";
    public const string CARTOON_5 = "Cartoon/Cartoon5";
    public const string CARTOON_6 = "Cartoon/Cartoon6";
    public const string CARTOON_7 = "Cartoon/Cartoon7";
    public const string CARTOON_8 = "Cartoon/Cartoon8";
    public const string CARTOON_9 = "Cartoon/Cartoon9";
    public const string CARTOON_10 = "Cartoon/Cartoon10";
    public const string CARTOON_11 = "Cartoon/Cartoon11";
    public const string CARTOON_12 = "Cartoon/Cartoon12";
    public const string CARTOON_13 = "Cartoon/Cartoon13";
    public const string CARTOON_14 = "Cartoon/Cartoon14";
    public const string CARTOON_15 = "Cartoon/Cartoon15";
    public const string CARTOON_16 = "Cartoon/Cartoon16";
    public const string CARTOON_17 = "Cartoon/Cartoon17";
    public const string CARTOON_18 = "Cartoon/Cartoon18";
    public const string CARTOON_19 = "Cartoon/Cartoon19";
    public const string CARTOON_20 = "Cartoon/Cartoon20";
    public const string CARTOON_PROLOGUE = "Cartoon/Prologue";
    /// <summary>
    /// These live under "Cartoon/", so AssetBundleType.Tutorial1 yields "Cartoon/Tutorial1", not
    /// the scene "Scenes/Tutorial" nor TUTORIAL_DATA.
    /// </summary>
    public const string CARTOON_TUTORIAL_1 = "Cartoon/Tutorial1";
    public const string CARTOON_TUTORIAL_2 = "Cartoon/Tutorial2";
    public const string CARTOON_TUTORIAL_3 = "Cartoon/Tutorial3";
    public const string CARTOON_CHAR_UPDATE_1 = "Cartoon/Charupdate1";
    public const string CARTOON_CHAR_UPDATE_2 = "Cartoon/Charupdate2";
    public const string CARTOON_CHAR_UPDATE_3 = "Cartoon/Charupdate3";

    // UI
    public const string UI_PATH = "UI/";
    public const string UI_TOOLTIP = "UI/UI_Tooltip";
    public const string UI_BATTLE = "UI/UI_Battle";
    public const string UI_CHAT = "UI/UI_Chat";
    public const string UI_MSG_BOX = "UI/UI_MsgBox";
    public const string UI_EFFECT = "UI/Effect";
    public const string UI_ICON_PATH = "UI/Icons/";
    /// <summary>
    /// Each AssetBundleType.UI_Icon_* member maps to the entry with the matching suffix; for
    /// example, UI_Icon_Rune gives "UI/Icons/Rune".
    /// </summary>
    public const string UI_ICON_ACTOR = "UI/Icons/Actor";
    public const string UI_ICON_SKILL = "UI/Icons/Skill";
    public const string UI_ICON_ITEM = "UI/Icons/Item";
    public const string UI_ICON_RUNE = "UI/Icons/Rune";
    public const string UI_ICON_SHOP = "UI/Icons/Shop";
    public const string UI_ICON_STAR = "UI/Icons/Star";
    public const string UI_ICON_TUTORIAL = "UI/Icons/Tutorial";
    public const string UI_ICON_SPECIALDUNGEON = "UI/Icons/SpecialDungeon";
    public const string UI_ICON_GUILDRAID = "UI/Icons/GuildRaid";
    /// <summary>
    /// The constant name is mixed case, unlike its neighbours; GetPath refers to it as written, and
    /// its value ends in "Etc".
    /// </summary>
    public const string UI_Icon_ETC = "UI/Icons/Etc";
    public const string UI_ICON_CONDITION = "UI/Icons/Condition";
    public const string UI_ICON_ACCESSORY = "UI/Icons/Accessory";

    // Environment
    public const string ENVIRONMENT_PATH = "Environment/";
    public const string ENV_LOBBY = "Environment/Env_Lobby";
    public const string ENV_PVP = "Environment/Env_PVP";
    public const string ENV_RAID = "Environment/Env_Raid";
    public const string ENV_DAILY = "Environment/Env_Daily";
    public const string ENV_EXPEDITION = "Environment/Env_Expedition";
    public const string ENV_HERO_DUNGEON = "Environment/Env_Hero_Dungeon";
    public const string ENV_EVENT_HERO_DUNGEON = "Environment/Env_Event_Hero_Dungeon";
    public const string ENV_GUILD_SIEGE = "Environment/Env_GuildSiege";
    /// <summary>
    /// Scenario environments are split into six bundles, each named for a span of three numbers
    /// from 1_3 up to 16_18, and each has its own AssetBundleType member.
    /// </summary>
    public const string ENV_SCENARIO1_3 = "Environment/Env_Scenario1_3";
    public const string ENV_SCENARIO4_6 = "Environment/Env_Scenario4_6";
    public const string ENV_SCENARIO7_9 = "Environment/Env_Scenario7_9";
    public const string ENV_SCENARIO10_12 = "Environment/Env_Scenario10_12";
    public const string ENV_SCENARIO13_15 = "Environment/Env_Scenario13_15";
    public const string ENV_SCENARIO16_18 = "Environment/Env_Scenario16_18";
    /// <summary>
    /// The value is spelled "Env_Endlesstower" with a lowercase t, whereas the scene bundle is
    /// "Scenes/EndlessTower"; the two are distinct strings.
    /// </summary>
    public const string ENV_ENDLESSTOWER = "Environment/Env_Endlesstower";

    // Sequence
    public const string SEQUENCE = "Sequence";
    public const string LOADPAGE = "LoadPage";

    // TutorialData
    public const string TUTORIAL_DATA = "TutorialData";

    /// <summary>
    /// Returns the scene bundle name for a scene type; for example, AssetBundleSceneType.Raid gives
    /// "Scenes/Raid". All seventeen listed cases return different constants, so no two scene types
    /// share a bundle.
    /// </summary>
    static public string GetPath(AssetBundleSceneType type)
    {
        // There is no default branch, so unmatched values leave the switch and reach the final
        // return.
        switch (type)
        {
            case AssetBundleSceneType.Login: return ASSET_BUNDLE_SCENE_LOGIN;
            case AssetBundleSceneType.Battle: return ASSET_BUNDLE_SCENE_BATTLE;
            case AssetBundleSceneType.Common: return ASSET_BUNDLE_SCENE_COMMON;
            case AssetBundleSceneType.LobbyAlways: return ASSET_BUNDLE_SCENE_ALWAYS_LOBBY;
            case AssetBundleSceneType.Lobby: return ASSET_BUNDLE_SCENE_LOBBY;
            case AssetBundleSceneType.Guild: return ASSET_BUNDLE_SCENE_GUILD;
            case AssetBundleSceneType.Exploration: return ASSET_BUNDLE_SCENE_EXPLORATION;
            case AssetBundleSceneType.Arena: return ASSET_BUNDLE_SCENE_ARENA;
            case AssetBundleSceneType.TeamArena: return ASSET_BUNDLE_SCENE_TEAMARENA;
            case AssetBundleSceneType.Expedition: return ASSET_BUNDLE_SCENE_EXPEDITION;
            case AssetBundleSceneType.Raid: return ASSET_BUNDLE_SCENE_RAID;
            case AssetBundleSceneType.Adventure: return ASSET_BUNDLE_SCENE_ADVENTURE;
            case AssetBundleSceneType.ActorInfo: return ASSET_BUNDLE_SCENE_ACTORINFO;
            // The enum member is spelled Dictioonary; the returned value is "Scenes/Dictionary".
            case AssetBundleSceneType.Dictioonary: return ASSET_BUNDLE_SCENE_DICTIONARY;
            case AssetBundleSceneType.Chat: return ASSET_BUNDLE_SCENE_CHAT;
            case AssetBundleSceneType.Tutorial: return ASSET_BUNDLE_SCENE_TUTORIAL;
            case AssetBundleSceneType.EndlessTower: return ASSET_BUNDLE_SCENE_ENDLESSTOWER;
        }
        // Reached for any value with no case, including an integer cast to the enum that names no
        // member; the caller gets an empty string, not an exception.
        return string.Empty;
    }

    /// <summary>
    /// Returns the bundle name for a non-scene bundle type. Depending on the group, the result is a
    /// bare name such as "GameBinData" or a folder path such as "Sounds/SoundUI".
    /// </summary>
    static public string GetPath(AssetBundleType type)
    {
        switch (type)
        {
            case AssetBundleType.Localize: return LOCALIZE;
            case AssetBundleType.Font: return FONT;

            case AssetBundleType.GameBinData: return GAME_BIN_DATA;
            case AssetBundleType.AnimSyncData: return ANI_SYNC;
            case AssetBundleType.ProjectileInfoData: return PROJECTILE_INFO;

            // Actor
            case AssetBundleType.ActorComponent: return ACTOR_COMPONENT;
            case AssetBundleType.ActorModel: return ACTOR_MODEL;
            case AssetBundleType.Effects: return EFFECT;
            case AssetBundleType.Effect_Affect: return EFFECT_AFFECT;
            case AssetBundleType.Effect_Awake: return EFFECT_AWAKE;
            case AssetBundleType.Projectiles: return PROJECTILE;

            // Sound
            case AssetBundleType.SoundComponent: return SOUND_COMPONENT;
            case AssetBundleType.SoundCommon: return SOUND_COMMON;
            case AssetBundleType.SoundActor: return SOUND_ACTOR;
            case AssetBundleType.SoundUI: return SOUND_UI;
            case AssetBundleType.SoundVoice: return SOUND_VOICE;
            case AssetBundleType.BGM: return BGM;

            case AssetBundleType.ModelETC: return MODEL_ETC;

            // UI
            case AssetBundleType.UI_Tooltip: return UI_TOOLTIP;
            case AssetBundleType.UI_Battle: return UI_BATTLE;
            case AssetBundleType.UI_Chat: return UI_CHAT;
            case AssetBundleType.UI_MsgBox: return UI_MSG_BOX;
            // The enum member is plural UI_Effects, while the returned value is "UI/Effect".
            case AssetBundleType.UI_Effects: return UI_EFFECT;
            case AssetBundleType.UI_Icon_Actor: return UI_ICON_ACTOR;
            case AssetBundleType.UI_Icon_Skill: return UI_ICON_SKILL;
            case AssetBundleType.UI_Icon_Item: return UI_ICON_ITEM;
            case AssetBundleType.UI_Icon_Rune: return UI_ICON_RUNE;
            case AssetBundleType.UI_Icon_Shop: return UI_ICON_SHOP;
            case AssetBundleType.UI_Icon_Star: return UI_ICON_STAR;
            case AssetBundleType.UI_Icon_Tutorial: return UI_ICON_TUTORIAL;
            case AssetBundleType.UI_Icon_SpecialDungeon: return UI_ICON_SPECIALDUNGEON;
            case AssetBundleType.UI_Icon_Condition: return UI_ICON_CONDITION;
            case AssetBundleType.UI_Icon_GuildRaid: return UI_ICON_GUILDRAID;
            case AssetBundleType.UI_Icon_ETC: return UI_Icon_ETC;
            case AssetBundleType.UI_Icon_Accessory: return UI_ICON_ACCESSORY;

            // Environment
            case AssetBundleType.Env_Lobby: return ENV_LOBBY;
            case AssetBundleType.Env_PVP: return ENV_PVP;
            case AssetBundleType.Env_Raid: return ENV_RAID;
            case AssetBundleType.Env_Daily: return ENV_DAILY;
            case AssetBundleType.Env_Expedition: return ENV_EXPEDITION;
            case AssetBundleType.Env_Hero_Dungeon: return ENV_HERO_DUNGEON;
            case AssetBundleType.Env_Event_Hero_Dungeon: return ENV_EVENT_HERO_DUNGEON;
            case AssetBundleType.Env_GuildSiege: return ENV_GUILD_SIEGE;
            case AssetBundleType.Env_Scenario1_3: return ENV_SCENARIO1_3;
            case AssetBundleType.Env_Scenario4_6: return ENV_SCENARIO4_6;
            case AssetBundleType.Env_Scenario7_9: return ENV_SCENARIO7_9;
            case AssetBundleType.Env_Scenario10_12: return ENV_SCENARIO10_12;
            case AssetBundleType.Env_Scenario13_15: return ENV_SCENARIO13_15;
            case AssetBundleType.Env_Scenario16_18: return ENV_SCENARIO16_18;
            case AssetBundleType.Env_Endlesstower: return ENV_ENDLESSTOWER;

            // Sequence
            case AssetBundleType.Sequence: return SEQUENCE;
            case AssetBundleType.LoadPage: return LOADPAGE;

            // TutorialData
            case AssetBundleType.TutorialData: return TUTORIAL_DATA;

            // cartoon
            case AssetBundleType.CartoonComponent: return CARTOON_COMPONENT;
            case AssetBundleType.Cartoon0: return CARTOON_0;
            case AssetBundleType.Cartoon1: return CARTOON_1;
            case AssetBundleType.Cartoon2: return CARTOON_2;
            case AssetBundleType.Cartoon3: return CARTOON_3;
            case AssetBundleType.Cartoon4: return CARTOON_4;
            case AssetBundleType.Cartoon5: return CARTOON_5;
            case AssetBundleType.Cartoon6: return CARTOON_6;
            case AssetBundleType.Cartoon7: return CARTOON_7;
            case AssetBundleType.Cartoon8: return CARTOON_8;
            case AssetBundleType.Cartoon9: return CARTOON_9;
            case AssetBundleType.Cartoon10: return CARTOON_10;
            case AssetBundleType.Cartoon11: return CARTOON_11;
            case AssetBundleType.Cartoon12: return CARTOON_12;
            case AssetBundleType.Cartoon13: return CARTOON_13;
            case AssetBundleType.Cartoon14: return CARTOON_14;
            case AssetBundleType.Cartoon15: return CARTOON_15;
            case AssetBundleType.Cartoon16: return CARTOON_16;
            case AssetBundleType.Cartoon17: return CARTOON_17;
            case AssetBundleType.Cartoon18: return CARTOON_18;
            case AssetBundleType.Cartoon19: return CARTOON_19;
            case AssetBundleType.Cartoon20: return CARTOON_20;
            case AssetBundleType.Prologue: return CARTOON_PROLOGUE;
            case AssetBundleType.Tutorial1: return CARTOON_TUTORIAL_1;
            case AssetBundleType.Tutorial2: return CARTOON_TUTORIAL_2;
            case AssetBundleType.Tutorial3: return CARTOON_TUTORIAL_3;
            case AssetBundleType.Charupdate1: return CARTOON_CHAR_UPDATE_1;
            case AssetBundleType.Charupdate2: return CARTOON_CHAR_UPDATE_2;
            case AssetBundleType.Charupdate3: return CARTOON_CHAR_UPDATE_3;
        }
        // Fallback for any AssetBundleType without a case, such as a newly added member; it
        // returns string.Empty.
        return string.Empty;
    }
}
