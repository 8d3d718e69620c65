/*
 * Names of the scenes that LoadScene loads: login UI, lobby and lobby UI, restart, one battle
 * scene per kind of map, and the battle UI scenes.
 */
using UnityEngine;

public class SceneNameConst {

	public const string LOGIN_UI = "scLogin";
	/// <summary>
	/// GotoLobby loads LOBBY and LOBBY_UI together, in that order.
	/// </summary>
	public const string LOBBY = "scLobby";
	public const string LOBBY_UI = "lobbyUI";
	public const string RESTART = "scRestart";

	/// <summary>
	/// GetBattleSceneName chooses among these battle scene names by map type, and some map types
	/// share one name.
	/// </summary>
	public const string BATTLE_SCENARIO = "scBattle_Scenario";
	public const string BATTLE_ARENA = "scBattle_Arena";
	public const string BATTLE_TEAM_ARENA = "scBattle_TeamArena";
	public const string BATTLE_DAILY = "scBattle_Daily";
	public const string BATTLE_DUNGEON_BOSS = "scBattle_DungeonBoss";
	public const string BATTLE_EXPEDITION = "scBattle_Expedition";
	public const string BATTLE_GUILD_SIEGE = "scBattle_GuildSiege";
	public const string BATTLE_SPECIAL_DUNGEON = "scBattle_SpecialDungeon";
	public const string BATTLE_HERO_DUNGEON = "scBattle_HeroDungeon";
	public const string BATTLE_EVENT_HERO_DUNGEON = "scBattle_EventHeroDungeon";
	public const string BATTLE_ENDLESSTOWER = "scBattle_EndlessTower";
	public const string BATTLE_GUILDRAID = "scBattle_GuildRaid";
	public const string BATTLE_ANCIENT_DUNGEON = "scBattle_AncientDungeon";
	public const string BATTLE_WORLD_TEAM_ARENA = "scBattle_WorldTeamArena";

	/// <summary>
	/// Battle UI scene names, kept apart from the battle scenes above.
	/// </summary>
	public const string BATTLE_UI_DEFAULT = "battleUI_Default";
	public const string BATTLE_UI_RAID = "battleUI_Raid";
	public const string BATTLE_UI_ARENA = "battleUI_Arena";
	public const string BATTLE_UI_TEAM_ARENA = "battleUI_TeamArena";
	public const string BATTLE_UI_EXPEDITION = "battleUI_Expedition";
	public const string BATTLE_UI_SPECIAL_DUNGEON = "battleUI_SpecialDungeon";
	public const string BATTLE_UI_GUILD_SIEGE = "battleUI_GuildSiege";
	public const string BATTLE_UI_ENDLESSTOWER = "battleUI_EndlessTower";
	public const string BATTLE_UI_GUILD_RAID = "battleUI_GuildRaid";
	public const string BATTLE_UI_ANCIENT_DUNGEON = "battleUI_AncientDungeon";


}
