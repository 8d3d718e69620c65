/*
 * Holds two lookups keyed by sub window type. GetSceneName gives the scene name to load for a
 * window, and GetSubWindowBundleSceneType gives the asset bundle group for that window. A window
 * type needs an entry in both switches. One missing from the first yields an empty string. One
 * missing from the second falls to the default, which logs an error only in debug builds and
 * returns AssetBundleSceneType.None. Both methods are static and keep no state.
 */
using UnityEngine;

public class SubWindowScene
{
	/// <summary>
	/// Returns the scene name exactly as written, with capitals that vary between subWindow,
	/// subwindow and Subwindow, so copy an existing name rather than derive it from the enum
	/// member. A type without a case returns string.Empty, which callers have to treat as no scene.
	/// </summary>
	public static string GetSceneName(SubWindowType _win_type)
	{
		switch (_win_type)
		{
		case SubWindowType.expeditionReward:	return "subWindowExpeditionReward";
		case SubWindowType.combatResult:		return "subwindowCombatResult";
		case SubWindowType.contentsUnlock:		return "subwindowContentsUnlock";
		case SubWindowType.firstClear:			return "subWindowfirstClearRewardWindow";
		case SubWindowType.stageUnlock:			return "subwindowStageUnlock";
		case SubWindowType.stat:				return "subwindowStatistics";
		case SubWindowType.strong:				return "subwindowStrong";
		case SubWindowType.newDifficulty:		return "subWindowNewDifficultyOpen";
		case SubWindowType.contentsNotice:		return "subWindowContentsNotice";
        case SubWindowType.arenaGradeUp:		return "subwindowArenaGradeUp";
		// This name does not follow its enum member: repeatBattleNotice opens
		// SubwindowAutoBattleProcess, the only name here that starts with a capital S.
		case SubWindowType.repeatBattleNotice:  return "SubwindowAutoBattleProcess";
		case SubWindowType.repeatBatchReward:	return "subWindowBattleBatchClear";
		case SubWindowType.changeNickName:      return "subWindowNickNameChange";
        case SubWindowType.production:		    return "subWindowProduction";
        case SubWindowType.buyActorInfo:		return "subWindowBuyActorInfo";
		case SubWindowType.actorTooltip:		return "subWindowActorToolTip";
		case SubWindowType.runeTooltip:		    return "subWindowRuneToolTip";
		// Accessory scenes shorten the word to Acc, and so do the sell, equip, has, promote and
		// acquire variants further down.
		case SubWindowType.accessoryTooltip: return "subWindowAccToolTip";
        case SubWindowType.gamequit:            return "subwindowGameQuit";
        case SubWindowType.friendRequestInfo:   return "subwindowRequestFriend";
        case SubWindowType.gamereview:          return "subwindowGamereView";
        case SubWindowType.actorMaxLevel:       return "subwindowActorMaxlevel";
        case SubWindowType.missionClear:        return "subWindowMissionClear";
        case SubWindowType.itemTooltip:		    return "subWindowItemToolTip";
		case SubWindowType.runesetTooltip:		return "subwindowRuneSetTooltip";
		case SubWindowType.levelupPackGain:		return "subwindowLevelupPackGain";
        case SubWindowType.teamLevelUP:			return "subwindowTeamLevelUp";
        case SubWindowType.teamMaxLevelExp:		return "subwindowTeamMaxLevelReward";       
        case SubWindowType.leaderSkillSelect:	return "subwindowLeaderSkill";       
		// rewardRuneEquip is the one entry whose scene name starts with window instead of a sub
		// window prefix.
		case SubWindowType.rewardRuneEquip:		return "windowRewardRune";
		case SubWindowType.arenaTeamMacroSkill:	return "subwindowSingleArenaDefenseSkill";							//관련 없는 곳에 예외적으로 사용합니다.
		case SubWindowType.levelupPack:		return "subWindowLevelUpPack";
		case SubWindowType.option:			return "subWindowOption";
		case SubWindowType.pushoption:			return "subwindowPushOption";
		case SubWindowType.selectArena:		return "subWindowSelectArena";
		// Several names differ from their enum member: probablity opens
		// subWindowSummonProbability, templePackage opens subWindowSpecialScroll, hiveinterface
		// opens subWindowAccountAdd and heroDungeon opens subWindowSpecialDungeon. Search by the
		// string when tracing a scene back to its type.
		case SubWindowType.probablity:		return "subWindowSummonProbability";
		case SubWindowType.findHeroDungeon:		return "subWindowFindHeroDungeon";
		case SubWindowType.actorSlotExtend:		return "subWindowActorSlotExtend";
		case SubWindowType.mailGain:			return "subWindowMailboxGainList";
		case SubWindowType.buyRuneInfo:		return "subWindowBuyRuneInfo";
		case SubWindowType.beginnerGift:		return "subwindowBeginnerGift";
		case SubWindowType.attendance:			return "subWindowAttendance";
		case SubWindowType.cartoonRepeat:		return "subWindowCartoonRepeat";
		case SubWindowType.afterGift:			return "subwindowAfterGift";
		case SubWindowType.templePackage:		return "subWindowSpecialScroll";
		case SubWindowType.specialScrollActorList: return "subWindowSpecialScrollPackPossible";
		case SubWindowType.selectWorkShop:		return "subWindowSelectWorkshop";
		case SubWindowType.awakeSkillTooltip:	return "subwindowAwakeSkillTooltip";
        case SubWindowType.actorPieceEvent:		return "subwindowActorPieceEvent";
        case SubWindowType.buyRunePack:		    return "subWindowBuyRuneSetPack";
        case SubWindowType.repeatBattleOption:	return "subWindowAutoRepeat";
        case SubWindowType.gachaMileage:		return "subwindowMileage";
        case SubWindowType.rewardCollection:	return "subwindowRewardCollection";
        // Season2specialReward keeps a capital S in the enum member and maps to
        // subwindowRewardSeason2.
        case SubWindowType.Season2specialReward:return "subwindowRewardSeason2";
        case SubWindowType.sellrunetooltip:		return "subWindowSellRuneTooltip";
        case SubWindowType.sellaccessorytooltip:	return "subWindowSellAccTooltip";
		// rankArena opens the generic subwindowRank scene, and lobbyShopPack opens
		// subWindowBuyLimitedPack.
		case SubWindowType.rankArena:			return "subwindowRank";
		case SubWindowType.lobbyShopPack:		return "subWindowBuyLimitedPack";
		case SubWindowType.anniversaryShop:  return "subwindowAnniversaryShop";
		case SubWindowType.runeEnhanceProb:		return "subWindowRuneEnhanceProbability";
		case SubWindowType.runeCraftProb:		return "subWindowRuneWorkShopProbability";
		case SubWindowType.arenaReward:			return "subWindowArenaReward";
		case SubWindowType.promoteReward:		return "subWindowPromoteReward";
		case SubWindowType.hiveinterface:   return "subWindowAccountAdd";
		case SubWindowType.specialGift :		return "subwindowSpecialGift";
		case SubWindowType.explorationReward:		return "subWindowExplorationReward";
		case SubWindowType.directionExploreStart:	return "subWindowExplorationStart";
		case SubWindowType.explorationBatchClear:	return "subWindowExplorationBatchClear";
		case SubWindowType.successRank:			return "subWindowSuccessRank";
		case SubWindowType.heroDungeon:			return "subWindowSpecialDungeon";
		case SubWindowType.guildSiegeAttackList:return "subwindowGuildSiegeAttackList";
		case SubWindowType.guildSiegeAttackMember:return "subwindowGuildSiegeAttackMember";
		case SubWindowType.guildSiegeDefenseInfo:return "subwindowGuildSiegeDefenseInfo";
		case SubWindowType.guildSiegeHistory:	return "subwindowGuildSiegeHistory";
		case SubWindowType.guildSiegeDefenseDetailInfo:	return "subwindowGuildSiegeDefenseDetailInfo";
		case SubWindowType.guildSiegeMember:	return "subwindowGuildSiegeMember";
		case SubWindowType.guildSiegeBattleStart:	return "subwindowGuildSiegeBattleStart";
		// The enum member is spelled guildSiegeDeplyInfo while the scene string spells Deploy;
		// both spellings have to be kept exactly as they are.
		case SubWindowType.guildSiegeDeplyInfo:		return "subwindowGuildSiegeDeployInfo";
		// guildSiegeOther reverses the word order, opening subwindowOtherGuildSiege.
		case SubWindowType.guildSiegeOther:		return "subwindowOtherGuildSiege";
		case SubWindowType.guildSiegeFinalResult:	return "subwindowGuildSiegeFinalResult";
		case SubWindowType.guildSiegeBattleCondition:	return "subwindowGuildSiegeCondition";
		case SubWindowType.guildInfo:			return "subwindowGuildInfo";
		case SubWindowType.adventureMap:		return "subWindowAdventureMap";
		case SubWindowType.dungeonDropInfo:		return "subWindowDungeonDropInfo";
		// battleTeam opens subwindowBattleTeam, yet it falls in the ActorInfo bundle group below,
		// not in Battle.
		case SubWindowType.battleTeam:		return "subwindowBattleTeam";
		case SubWindowType.awakeReset: return "subWindowActorAwakeReset";
		case SubWindowType.actorEquipItemInfo: return "subWindowActorEquipItemInfo";
		case SubWindowType.actorEquipAccessoryInfo: return "subWindowActorEquipAccInfo";
		case SubWindowType.actorHasItemInfo: return "subWindowActorHasItemInfo";
		case SubWindowType.actorHasAccessoryInfo: return "subWindowActorHasAccInfo";
		case SubWindowType.awakeInfo: return "subWindowAwakeInfo";
		// actorGrowup and actorLevelUP open the same scene, and both use the ActorInfo bundle
		// group below.
		case SubWindowType.actorGrowup: return "subWindowLevelUp";
		case SubWindowType.actorLevelUP: return "subWindowLevelUp";
		case SubWindowType.promote: return "subWindowPromote";
		case SubWindowType.promoteRewardList: return "subwindowPromoteRewardList";
		case SubWindowType.runeEnhance: return "subWindowRuneEnhance";
		case SubWindowType.sellList: return "subWindowSellList";
		case SubWindowType.actorAwake: return "subWindowActorAwake";
		case SubWindowType.actorLeaderSkill: return "subWindowActorLeaderSkill";
		case SubWindowType.awakeSkillUpgrade: return "subwindowAwakeSkillUpgrade";
		case SubWindowType.actorTransSkill: return "subWindowActorTransSkill";
		case SubWindowType.runeOptionChange: return "subWindowRuneOptionChange";
		case SubWindowType.accPromote: return "subWindowAccPromote";
		case SubWindowType.assessment: return "subWindowActorAssessment";
		case SubWindowType.runeAcquireInfo: return "subWindowRuneAcquireInfo";
		case SubWindowType.accessoryAcquireInfo: return "subWindowAccAcquireInfo";
		case SubWindowType.heroDetailInfo: return "subWindowHeroDetailInfo";
		case SubWindowType.chat: return "subWindowChat";
		case SubWindowType.user: return "subWindowUser";
		case SubWindowType.chatLanguageOption: return "subWindowLanguageOption";
		// endlessTowerRankList drops the List suffix in its scene name.
		case SubWindowType.endlessTowerRankList: return "subWindowEndlessTowerRank";
		case SubWindowType.endlessTowerDropInfo: return "subWindowEndlessTowerDropInfo";
		case SubWindowType.endlessTowerSuccessRank: return "subWindowEndlessTowerSuccessRank";
		// endlessTowerStageInfo opens the plain subWindowEndlessTower scene.
		case SubWindowType.endlessTowerStageInfo: return "subWindowEndlessTower";
		case SubWindowType.rouletteResultPopup:	return "subWindowRouletteResult";
		
		}

		// Reached for any type without a case above; the switch has no default label, so it simply
		// falls out to here.
		return string.Empty;
	}

	/// <summary>
	/// Returns the asset bundle scene group a window type belongs to. Many types share a group, so
	/// adding a window means adding its case to the matching list. The group comments between the
	/// lists are the only labels for which list is which.
	/// </summary>
	public static AssetBundleSceneType GetSubWindowBundleSceneType(SubWindowType _win_type)
	{
		switch (_win_type)
		{
			//Battle
		case SubWindowType.firstClear:
		// The Battle group has twelve types, including arenaGradeUp and the two repeat battle
		// types.
		case SubWindowType.expeditionReward:
		case SubWindowType.contentsNotice:
		case SubWindowType.stat:
		case SubWindowType.newDifficulty:
		case SubWindowType.strong:
		case SubWindowType.combatResult:
		case SubWindowType.contentsUnlock:
		case SubWindowType.stageUnlock:
        case SubWindowType.arenaGradeUp: //-- 이건 battle이 아니라 사실 arena 업 그레이드할때만 나와야 하는거 같은데 원래 이렇게 되어 있어서 이대로 둠
		case SubWindowType.repeatBattleNotice:
		case SubWindowType.repeatBatchReward:
			return AssetBundleSceneType.Battle;

			//Arena
		case SubWindowType.arenaTeamMacroSkill:
			// arenaTeamMacroSkill is the only type mapped to the Arena group.
			return AssetBundleSceneType.Arena;
				
			//common
		case SubWindowType.changeNickName:
		case SubWindowType.friendRequestInfo:
		case SubWindowType.actorTooltip:
		case SubWindowType.actorMaxLevel:
		case SubWindowType.runeTooltip:
		case SubWindowType.production:
		case SubWindowType.buyActorInfo:
		case SubWindowType.gamequit:
        case SubWindowType.gamereview:
        case SubWindowType.missionClear:
        case SubWindowType.teamLevelUP:
        case SubWindowType.itemTooltip:
		case SubWindowType.runesetTooltip:
		case SubWindowType.levelupPackGain:
        case SubWindowType.teamMaxLevelExp:
        case SubWindowType.leaderSkillSelect:
		case SubWindowType.rewardRuneEquip:
		case SubWindowType.accessoryTooltip:
			// Common takes the tooltips, nickname change, quit, review and several level-up
			// notices.
			return AssetBundleSceneType.Common;
		//LobbyAlways
		case SubWindowType.actorSlotExtend:
		case SubWindowType.option:
		case SubWindowType.cartoonRepeat:
		case SubWindowType.mailGain:
		case SubWindowType.selectArena:
		case SubWindowType.attendance:
		case SubWindowType.findHeroDungeon:
		case SubWindowType.pushoption:
		case SubWindowType.levelupPack:
		case SubWindowType.probablity:
		case SubWindowType.beginnerGift:
		case SubWindowType.buyRuneInfo:
		case SubWindowType.afterGift:
		case SubWindowType.templePackage:
		case SubWindowType.specialScrollActorList:
		case SubWindowType.selectWorkShop:
		case SubWindowType.awakeSkillTooltip:
        case SubWindowType.actorPieceEvent:			
        case SubWindowType.buyRunePack:
        case SubWindowType.repeatBattleOption:
        case SubWindowType.gachaMileage:
        case SubWindowType.rewardCollection:
        case SubWindowType.Season2specialReward:
        case SubWindowType.sellrunetooltip:
			// rankArena and lobbyShopPack sit in LobbyAlways, apart from the Lobby group that
			// follows. Check which of the two lists a lobby window belongs to before adding one.
			case SubWindowType.rankArena:
			case SubWindowType.lobbyShopPack:
        case SubWindowType.anniversaryShop:
        case SubWindowType.sellaccessorytooltip:
		case SubWindowType.runeEnhanceProb:
		// The rune enhance and rune craft probability windows share LobbyAlways with the summon
		// probability window.
		case SubWindowType.runeCraftProb:
		case SubWindowType.rouletteResultPopup:
			// rouletteResultPopup, the last entry of GetSceneName, also lands here. LobbyAlways
			// holds more types than any other group.
			return AssetBundleSceneType.LobbyAlways;
		case SubWindowType.arenaReward:
		case SubWindowType.promoteReward:
		case SubWindowType.hiveinterface:
		case SubWindowType.specialGift:
			// Lobby, as distinct from LobbyAlways, holds only these four types.
			return AssetBundleSceneType.Lobby;
		case SubWindowType.explorationReward:
		case SubWindowType.directionExploreStart:
		case SubWindowType.explorationBatchClear:
			return AssetBundleSceneType.Exploration;
		case SubWindowType.successRank:
		case SubWindowType.heroDungeon:
			// successRank and heroDungeon map to Raid, though their scene names are
			// subWindowSuccessRank and subWindowSpecialDungeon.
			return AssetBundleSceneType.Raid;

		case SubWindowType.adventureMap:
		case SubWindowType.dungeonDropInfo:
			return AssetBundleSceneType.Adventure;

		case SubWindowType.runeEnhance:
		case SubWindowType.actorEquipItemInfo:
		case SubWindowType.actorHasItemInfo:
		case SubWindowType.actorAwake:
		case SubWindowType.promote:
		case SubWindowType.awakeInfo:
		case SubWindowType.actorLevelUP:
		case SubWindowType.actorGrowup:
		case SubWindowType.sellList:
		case SubWindowType.promoteRewardList:
		// battleTeam, sellList and promoteRewardList also return ActorInfo, so they share a bundle
		// group with the awake, promote and level-up windows.
		case SubWindowType.battleTeam:
		case SubWindowType.awakeReset:
		case SubWindowType.actorLeaderSkill:
		case SubWindowType.awakeSkillUpgrade:
		case SubWindowType.actorTransSkill:
		case SubWindowType.runeOptionChange:
		case SubWindowType.actorHasAccessoryInfo:
		case SubWindowType.actorEquipAccessoryInfo:
		case SubWindowType.accPromote:
			return AssetBundleSceneType.ActorInfo;
		case SubWindowType.runeAcquireInfo:
		case SubWindowType.heroDetailInfo:
		case SubWindowType.assessment:
		case SubWindowType.accessoryAcquireInfo:
			// The group value is spelled Dictioonary and must be written that way. It covers the
			// acquire info, hero detail and assessment windows.
			return AssetBundleSceneType.Dictioonary;
		case SubWindowType.user:
		case SubWindowType.chat:
		case SubWindowType.chatLanguageOption:
			// Chat also covers the user window and the chat language option.
			return AssetBundleSceneType.Chat;
		case SubWindowType.endlessTowerRankList:
		case SubWindowType.endlessTowerDropInfo:
		case SubWindowType.endlessTowerSuccessRank:
		case SubWindowType.endlessTowerStageInfo:
			return AssetBundleSceneType.EndlessTower;

		case SubWindowType.guildSiegeAttackList:
		case SubWindowType.guildSiegeAttackMember:
		case SubWindowType.guildSiegeDefenseInfo:
		case SubWindowType.guildSiegeHistory:
		case SubWindowType.guildSiegeDefenseDetailInfo:
		case SubWindowType.guildSiegeMember:
		case SubWindowType.guildSiegeBattleStart:
		case SubWindowType.guildSiegeDeplyInfo:
		case SubWindowType.guildSiegeOther:
		case SubWindowType.guildSiegeFinalResult:
		case SubWindowType.guildSiegeBattleCondition:
		case SubWindowType.guildInfo:
		// guildInfo shares the Guild group with the eleven siege windows.
		return AssetBundleSceneType.Guild;

		default:
			// Debug.isDebugBuild is true in the editor and in development builds, so release
			// builds return None without logging, and callers have to handle None.
			if (Debug.isDebugBuild) Debug.LogError("not find BundleType [subWindowType : " + _win_type + "]");
			return AssetBundleSceneType.None;
		}
	}
}
