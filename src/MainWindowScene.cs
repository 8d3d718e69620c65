/*
 * Resolves a WindowType into two things: the scene name of its window through GetSceneName, and
 * the asset bundle group that holds that scene through GetMainWindowBundleSceneType. Both are
 * plain static switches with no shared state, so a new window type has to be added to each. A type
 * left out of either switch gets string.Empty or AssetBundleSceneType.None. For example,
 * WindowType.roulette resolves to "windowFriendshipPointRoulette" in the LobbyAlways group.
 */
using UnityEngine;
using ProtoDefine;

// メインウィンドウ シーン 
public class MainWindowScene 
{
	
	//===================================
	// description	： ウインドウ名取得
	//===================================
	public static string GetSceneName(WindowType _win_type)
	{
		// Scene names don't always follow the enum member names, so each one must be read from its
		// case: specialShop maps to "windowSpecialStore", actorSelect to "windowActorSelectSummon"
		// and explorationPreparelist to "windowExploration".
		switch (_win_type) 
		{
			case WindowType.createNickName		:	return "windowCreateNickName";
			case WindowType.loginWindow			:	return "windowLogin";
			case WindowType.expeditionLose      :   return "windowExpeditionLose";
			case WindowType.expeditionContinue  :   return "windowExpeditionContinue";
			case WindowType.expeditionResult    :   return "windowExpeditionResult";
			case WindowType.focusOnBoss         :   return "windowFocusOnBoss";
			case WindowType.lose                :   return "windowLose";
			case WindowType.singleArenaResult   :   return "windowSingleArenaResult";
			case WindowType.teamArenaResult     :   return "windowTeamArenaResult";
			case WindowType.winReward           :   return "windowWinReward";
			case WindowType.guildSiegeResult      :   return "windowGuildSiegeResult";
			case WindowType.singleArenaMinorResult:  return "windowSingleArenaMinorResult";
			case WindowType.worldteamArenaResult	:	return "windowWorldTeamArenaResult";
            case WindowType.combatPrepare	    	:	return "windowCombatPrepare";
            case WindowType.shop	    			:	return "windowShop";
            case WindowType.singleArenaPrepare  :   return "windowSingleArenaPrepare";
            case WindowType.teamArenaPrepare    :   return "windowTeamArenaPrepare";
            case WindowType.teamArenaMatch      :   return "windowTeamArenaMatch";
		    case WindowType.singleArenaMinorPrepare: return "windowSingleArenaMinorPrepare";
			case WindowType.specialShop			:	return "windowSpecialStore";
			case WindowType.worldteamArenaMatch	:	return "windowWorldTeamArenaMatch";
			case WindowType.worldteamArenaPrepare:	return "windowWorldTeamArenaPrepare";
			case WindowType.dailyDungeon	    	:	return "windowDailyDungeon";
			case WindowType.friend	    			:	return "windowFriend";
			case WindowType.help	    			:	return "windowHelp";
			case WindowType.mailbox		    		:	return "windowMailbox";
			case WindowType.mission	    			:	return "windowMission";
			case WindowType.otherPlayerActor		:	return "windowOtherPlayerActor";
			case WindowType.otherPlayerLobby	    :	return "windowOtherPlayerLobby";
			case WindowType.randomShop			    :	return "windowRandomShop";
			// The returned name has its own casing, "windowRuneWorkshop", which differs from the
			// member runeWorkShop.
			case WindowType.runeWorkShop        	:	return "windowRuneWorkshop";
			case WindowType.temple              	:	return "windowTemple";
		    case WindowType.prologueMovie	     	:	return "windowPrologueMovie";
		    case WindowType.alchemyWorkShop			:	return "windowAlchemyWorkShop";
		    case WindowType.roulette			    :	return "windowFriendshipPointRoulette";
			case WindowType.guild	    			    :	return "windowGuild";
			case WindowType.guildSiege	    			:	return "windowGuildSiege";
			case WindowType.guildSiegeDefense	    	:	return "windowGuildSiegeDefense";
			case WindowType.guildSiegePrepare	    	:	return "windowGuildSiegePrepare";
			case WindowType.guildSiegeLobby	    		:	return "windowGuildSiegeLobby";
			case WindowType.guildRaid	    			:	return "windowGuildRaid";
			case WindowType.guildRaidPrepare	    	:	return "windowGuildRaidPrepare";
			case WindowType.guildRaidResult	    		:	return "windowGuildRaidResult";
			case WindowType.actorSelect					:   return "windowActorSelectSummon";
		    case WindowType.explorationPrepare			: 	return "windowExplorationPrepare";
		    case WindowType.explorationPreparelist		:	return "windowExploration";
			case WindowType.singleArenaDefense	    	:	return "windowSingleArenaDefense";
			case WindowType.singleArena	    			:	return "windowSingleArena";
			case WindowType.singleArenaMinorDefense		:	return "windowSingleArenaMinorDefense";
			case WindowType.singleArenaMinor			:	return "windowSingleArenaMinor";
			case WindowType.teamArena			:	return "windowTeamArena";
			case WindowType.teamArenaDefense	:	return "windowTeamArenaDefense";
			case WindowType.worldteamArena	    :	return "windowWorldTeamArena";
			case WindowType.worldteamArenaDefense :	return "windowWorldTeamArenaDefense";
			case WindowType.expedition			:	return "windowExpedition";
			case WindowType.expeditionPrepare	:	return "windowExpeditionPrepare";
			case WindowType.specialDungeon		:	return "windowSpecialDungeon";
			case WindowType.adventure			:	return "windowAdventure";
			case WindowType.actorInfo			:	return "windowActorInfo";
			case WindowType.lobbyBattleTeam		:	return "windowLobbyBattleTeam";
			case WindowType.dictionary			:	return "windowDictionary";
			case WindowType.endlessTower		:	return "windowEndlessTower";
			case WindowType.endlessTowerPrepare	:	return "windowEndlessTowerPrepare";
			// An unknown type returns string.Empty without logging, unlike the bundle lookup, so
			// an empty result is the only sign that a type has no mapping here.
			default	:	return string.Empty;
		}
	}

	//===================================
	// description	： バンドル情報取得
	//===================================
	public static AssetBundleSceneType GetMainWindowBundleSceneType(WindowType _win_type)
	{
		// Groups window types by the asset bundle that holds their scene; many windows share one
		// group, so the mapping is many to one.
		switch (_win_type) 
		{			
			// The nickname and login windows both come from the Login group.
			case WindowType.createNickName:
			case WindowType.loginWindow:
				return AssetBundleSceneType.Login;
			// Windows that follow a battle (wins, losses, results, continue and boss focus) share
			// the Battle group. This includes guildRaidResult, which does not go to Guild like the
			// other guild raid windows.
			case WindowType.winReward:
			case WindowType.lose:
			case WindowType.singleArenaResult:
			case WindowType.expeditionResult:
			case WindowType.expeditionLose:
			case WindowType.expeditionContinue:
			case WindowType.teamArenaResult:
			case WindowType.focusOnBoss:
			case WindowType.guildSiegeResult:
			case WindowType.guildRaidResult:
			case WindowType.singleArenaMinorResult:
			case WindowType.worldteamArenaResult:
				return AssetBundleSceneType.Battle;
			//コンバットウィンドウ・アリーナウィンドウ
			case WindowType.combatPrepare:
			case WindowType.singleArenaPrepare:
			case WindowType.shop:
			case WindowType.teamArenaPrepare:
			case WindowType.teamArenaMatch:
			case WindowType.singleArenaMinorPrepare:
			case WindowType.specialShop:
			case WindowType.worldteamArenaPrepare:
			case WindowType.worldteamArenaMatch:
				return AssetBundleSceneType.Common;
			//ロビー常駐ウィンドウ
			case WindowType.dailyDungeon:
			case WindowType.mission:
			case WindowType.mailbox:
			case WindowType.prologueMovie:
			case WindowType.runeWorkShop:
			case WindowType.otherPlayerLobby:
			case WindowType.otherPlayerActor:
			case WindowType.roulette:
			case WindowType.friend:
			case WindowType.randomShop:
			case WindowType.temple:
			case WindowType.help:
			case WindowType.alchemyWorkShop:
				return AssetBundleSceneType.LobbyAlways;
			// Guild and guild siege windows, plus the guild raid and its preparation, load from
			// the Guild group.
			case WindowType.guild:
			case WindowType.guildSiege:
			case WindowType.guildSiegeDefense:
			case WindowType.guildSiegePrepare:
			case WindowType.guildSiegeLobby:
			case WindowType.guildRaid:
			case WindowType.guildRaidPrepare:
				return AssetBundleSceneType.Guild;
			// actorSelect is the only type in the Lobby group, which is a separate value from
			// LobbyAlways.
			case WindowType.actorSelect:
				return AssetBundleSceneType.Lobby;
			case WindowType.explorationPrepare:
			case WindowType.explorationPreparelist:
				return AssetBundleSceneType.Exploration;
			// The single arena and minor single arena windows, but not their prepare or result
			// windows, go to Arena. The team and world team arena windows go to TeamArena in the
			// same way.
			case WindowType.singleArenaDefense:
			case WindowType.singleArena:
			case WindowType.singleArenaMinor:
			case WindowType.singleArenaMinorDefense:
				return AssetBundleSceneType.Arena;
			case WindowType.teamArena:
			case WindowType.teamArenaDefense:
			case WindowType.worldteamArena:
			case WindowType.worldteamArenaDefense:
				return AssetBundleSceneType.TeamArena;
			case WindowType.expedition:
			case WindowType.expeditionPrepare:
				return AssetBundleSceneType.Expedition;
			// specialDungeon maps to Raid, not to the Guild group used by guildRaid.
			case WindowType.specialDungeon:
				return AssetBundleSceneType.Raid;
			case WindowType.adventure:
				return AssetBundleSceneType.Adventure;
			// lobbyBattleTeam shares the ActorInfo group with actorInfo.
			case WindowType.lobbyBattleTeam:
			case WindowType.actorInfo:
				return AssetBundleSceneType.ActorInfo;
			case WindowType.dictionary:
				return AssetBundleSceneType.Dictioonary;
			case WindowType.endlessTower:
			case WindowType.endlessTowerPrepare:
				return AssetBundleSceneType.EndlessTower;
			// An unmapped type is logged as an error in debug builds only and returns None in
			// every build, so in release builds None is the only sign of it.
			default:
				if(Debug.isDebugBuild)
				{
					Debug.LogError("not find BundleType [windowType : " + _win_type + "]");
				}
				return AssetBundleSceneType.None;

		}
	}
}
