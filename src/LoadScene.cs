using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
	public List<SLoadSceneData> loadSceneList;
	public LoadPageType loadPageType = LoadPageType.LoadPage_Normal;

	void Awake ()
	{
		this.useGUILayout = false;
	}
	
	/// <summary>
	/// Map types not listed here return an empty string, so callers must check before loading.
	/// </summary>
	public static string GetBattleSceneName(GDE_MapType _map_type)
	{
		switch(_map_type)
		{
		case GDE_MapType.Scenario:				return SceneNameConst.BATTLE_SCENARIO;
		case GDE_MapType.Arena:					return SceneNameConst.BATTLE_ARENA;
		case GDE_MapType.TeamArena:				return SceneNameConst.BATTLE_TEAM_ARENA;
		case GDE_MapType.Daily:					return SceneNameConst.BATTLE_DAILY;
		case GDE_MapType.DungeonBoss:			return SceneNameConst.BATTLE_DUNGEON_BOSS;
		case GDE_MapType.Expedition:			return SceneNameConst.BATTLE_EXPEDITION;
		case GDE_MapType.SpecialDungeon:		return SceneNameConst.BATTLE_SPECIAL_DUNGEON;
		case GDE_MapType.HeroDungeon:			return SceneNameConst.BATTLE_HERO_DUNGEON;
		case GDE_MapType.Event_HeroDungeon:		return SceneNameConst.BATTLE_EVENT_HERO_DUNGEON;
		// 길드 점령전
		case GDE_MapType.GuildSiege:			return SceneNameConst.BATTLE_GUILD_SIEGE;
		case GDE_MapType.GuildRaid:				return SceneNameConst.BATTLE_GUILDRAID;
		// Endless Tower.
		case GDE_MapType.EndlessTower:			return SceneNameConst.BATTLE_ENDLESSTOWER;
		// Normal and boss floors of the endless tower share one scene.
		case GDE_MapType.EndlessTowerBoss:		return SceneNameConst.BATTLE_ENDLESSTOWER;

		// The minor arena reuses the regular arena scene.
		case GDE_MapType.ArenaMinor:			return SceneNameConst.BATTLE_ARENA;
		case GDE_MapType.AncientGodRaid:		return SceneNameConst.BATTLE_ANCIENT_DUNGEON;
		case GDE_MapType.ArenaWorld:			return SceneNameConst.BATTLE_WORLD_TEAM_ARENA;
		}

		return string.Empty;
	}
}
