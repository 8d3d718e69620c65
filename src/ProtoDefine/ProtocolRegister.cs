using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoNet;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// The one place where every C2S/S2C pair gets its protocol id (ProtoTypeId.SetPair), the
    /// receiver its response is handed to, and its error handler (NetworkErrorHandler). Each pair is
    /// also kept by id, so a response can be read without knowing its type in advance.
    /// </summary>
    public static class ProtocolRegister
    {
        /// <summary>
        /// One per id. parse returns the response as IExtensible, so it can be read from the id
        /// alone. recv stays null until a receiver is added.
        /// </summary>
        public class Entry
        {
            public Type requestType;
            public Type responseType;
            public Func<PacketStream, IExtensible> parse;
            public Action<IExtensible> recv;
        }

        /// <summary>
        /// Keyed by the Protocol value as an int; one entry per id.
        /// </summary>
        static readonly Dictionary<int, Entry> _entries = new Dictionary<int, Entry>();
        static bool _registered;

        public static void Register()
        {
            // The pairs are set once per process, however often this is called.
            if (_registered)
                return;
            _registered = true;

            // Account
            SetPair<C2S_Login, S2C_Login>(Protocol.LOGIN_ACK, res => NetworkMgr.GetInstance().Recv_Login(res));
            SetPair<C2S_AccountRegister, S2C_AccountRegister>(Protocol.ACCOUNT_REGISTER_ACK, res => NetworkMgr.GetInstance().Recv_AccountRegister(res));
            SetPair<C2S_AccountLogin, S2C_AccountLogin>(Protocol.ACCOUNT_LOGIN_ACK, res => NetworkMgr.GetInstance().Recv_AccountLogin(res));
            SetPair<C2S_AccountChangePushOption, S2C_AccountChangePushOption>(Protocol.ACCOUNT_CHANGE_PUSH_OPTION_ACK, res => NetworkMgr.GetInstance().Recv_AccountChangePushOption(res));
            // All three login ids route their errors to OnLoginError; the parsed response is not
            // used.
            NetworkErrorHandler.Registe<S2C_Login>((int)Protocol.LOGIN_ACK, (protocol, error, res) => NetworkMgr.GetInstance().OnLoginError(protocol, error));
            NetworkErrorHandler.Registe<S2C_AccountRegister>((int)Protocol.ACCOUNT_REGISTER_ACK, (protocol, error, res) => NetworkMgr.GetInstance().OnLoginError(protocol, error));
            NetworkErrorHandler.Registe<S2C_AccountLogin>((int)Protocol.ACCOUNT_LOGIN_ACK, (protocol, error, res) => NetworkMgr.GetInstance().OnLoginError(protocol, error));

            // Lobby
            SetPair<C2S_OtherPlayerTeam, S2C_OtherPlayerTeam>(Protocol.OTHER_PLAYER_TEAM_ACK, null);

            // Arena
            SetPair<C2S_PVPRankingInfo, S2C_PVPRankingInfo>(Protocol.PVP_RANKING_INFO_ACK, null);
            SetPair<C2S_PVPMatchList, S2C_PVPMatchList>(Protocol.PVP_MATCH_LIST_ACK, null);
            SetPair<C2S_PlayPVPFinish, S2C_PlayPVPFinish>(Protocol.PLAY_PVP_FINISH_ACK, null);
            SetPair<C2S_PVPMatchInfo, S2C_PVPMatchInfo>(Protocol.PVP_MATCH_INFO_ACK, null);
            SetPair<C2S_PVPHistoryList, S2C_PVPHistoryList>(Protocol.PVP_HISTORY_LIST_ACK, null);
            SetPair<C2S_PVMRankingInfo, S2C_PVMRankingInfo>(Protocol.PVM_RANKING_INFO_ACK, null);
            SetPair<C2S_PVMMatchList, S2C_PVMMatchList>(Protocol.PVM_MATCH_LIST_ACK, null);
            SetPair<C2S_PlayPVMFinish, S2C_PlayPVMFinish>(Protocol.PLAY_PVM_FINISH_ACK, null);
            SetPair<C2S_PVMMatchInfo, S2C_PVMMatchInfo>(Protocol.PVM_MATCH_INFO_ACK, null);
            SetPair<C2S_PVMHistoryList, S2C_PVMHistoryList>(Protocol.PVM_HISTORY_LIST_ACK, null);
            SetPair<C2S_TeamPVPRankingInfo, S2C_TeamPVPRankingInfo>(Protocol.TEAMPVP_RANKING_INFO_ACK, null);
            SetPair<C2S_PlayTeamPVPStartMatch, S2C_PlayTeamPVPStartMatch>(Protocol.PLAY_TEAMPVP_START_MATCH_ACK, null);
            SetPair<C2S_PlayTeamPVPFinish, S2C_PlayTeamPVPFinish>(Protocol.PLAY_TEAMPVP_FINISH_ACK, null);
            SetPair<C2S_TeamPVPHistoryList, S2C_TeamPVPHistoryList>(Protocol.TEAMPVP_HISTORY_LIST_ACK, null);
            SetPair<C2S_PlayPVWStartMatch, S2C_PlayPVWStartMatch>(Protocol.PLAY_PVW_START_MATCH_ACK, null);
            SetPair<C2S_PlayPVWFinish, S2C_PlayPVWFinish>(Protocol.PLAY_PVW_FINISH_ACK, null);
            SetPair<C2S_PVWHistoryList, S2C_PVWHistoryList>(Protocol.PVW_HISTORY_LIST_ACK, null);
            SetPair<C2S_PVWRankingInfo, S2C_PVWRankingInfo>(Protocol.PVW_RANKING_INFO_ACK, null);

            // Battle: the answers go to the handle of the battle being played
            SetPair<C2S_PlayGameStart, S2C_PlayGameStart>(Protocol.PLAY_GAME_START_ACK, res => BattleHandle.GetCurrentBattleHandler<BattleHandle>()?.Recv_PlayGameStart(res));
            SetPair<C2S_PlayGameFinish, S2C_PlayGameFinish>(Protocol.PLAY_GAME_FINISH_ACK, res => BattleHandle.GetCurrentBattleHandler<BattleHandle>()?.Recv_PlayGameFinish(res));
            SetPair<C2S_PlayGameContinue, S2C_PlayGameContinue>(Protocol.PLAY_GAME_CONTINUE_ACK, res => BattleHandle.GetCurrentBattleHandler<BattleHandle>()?.Recv_PlayGameContinue(res));

            // Hero dungeon
            SetPair<C2S_HeroDungeonList, S2C_HeroDungeonList>(Protocol.HERO_DUNGEON_LIST_ACK, res => ((BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon)).InitFriendHeroDungeonData(res.dungeons));

            // Expedition
            SetPair<C2S_ExpeditionInfo, S2C_ExpeditionInfo>(Protocol.EXPEDITION_INFO_ACK, null);
            SetPair<C2S_PlayExpeditionGameStart, S2C_PlayExpeditionGameStart>(Protocol.PLAY_EXPEDITION_GAME_START_ACK, null);
            SetPair<C2S_PlayExpeditionContinue, S2C_PlayExpeditionContinue>(Protocol.PLAY_EXPEDITION_CONTINUE_ACK, null);
            SetPair<C2S_ExpeditionSupplyUpgrade, S2C_ExpeditionSupplyUpgrade>(Protocol.EXPEDITION_SUPPLY_UPGRADE_ACK, null);
            SetPair<C2S_PlayExpeditionGiveup, S2C_PlayExpeditionGiveup>(Protocol.PLAY_EXPEDITION_GIVEUP_ACK, null);
            SetPair<C2S_PlayExpeditionStageContinue, S2C_PlayExpeditionStageContinue>(Protocol.PLAY_EXPEDITION_STAGE_CONTINUE_ACK, null);

            // Assessment
            SetPair<C2S_HeroCommunity_List, S2C_HeroCommunity_List>(Protocol.HERO_COMMUNITY_LIST_ACK, null);

            // Managers
            AddRecv<S2C_AccountLogin>(Protocol.ACCOUNT_LOGIN_ACK, res => AccountMgr.Instance.Recv_AccountLogin(res));
            AddRecv<S2C_OtherPlayerTeam>(Protocol.OTHER_PLAYER_TEAM_ACK, res => LobbyMgr.Instance.Recv_OtherPlayerTeam(res));
            // Receivers only ever see error-free replies, so SUCCESS is passed explicitly.
            AddRecv<S2C_HeroCommunity_List>(Protocol.HERO_COMMUNITY_LIST_ACK, res => AssessmentMgr.Instance.DoHeroCommunity_List(S2C_HeroCommunity_List.Error.SUCCESS, res.comments));
            SetPair<C2S_HeroCommunity_HeroInfo, S2C_HeroCommunity_HeroInfo>(Protocol.HERO_COMMUNITY_HERO_INFO_ACK, res => AssessmentMgr.Instance.DoHeroCommunity_HeroInfo(res.hero, 0));
            SetPair<C2S_HeroCommunity_WriteComment, S2C_HeroCommunity_WriteComment>(Protocol.HERO_COMMUNITY_WRITE_COMMENT_ACK, res => AssessmentMgr.Instance.DoHeroCommunity_WriteComment(res.heroUid, res.visibility, res.comments, res.communityComments, 0));
            SetPair<C2S_HeroCommunity_RemoveComment, S2C_HeroCommunity_RemoveComment>(Protocol.HERO_COMMUNITY_REMOVE_COMMENT_ACK, res => AssessmentMgr.Instance.DoHeroCommunity_RemoveComment(res.communityUid, 0));
            // Register adds no receiver for this id; an error-free reply is parsed and nothing
            // further runs here.
            SetPair<C2S_HeroCommunity_CrimeReport, S2C_HeroCommunity_CrimeReport>(Protocol.HERO_COMMUNITY_CRIME_REPORT_ACK, null);
            SetPair<C2S_HeroCommunity_Recommand, S2C_HeroCommunity_Recommand>(Protocol.HERO_COMMUNITY_RECOMMAND_ACK, res => AssessmentMgr.Instance.DoHeroCommunity_Recommand(res.communityUid, res.recommandCount, 0));
            SetPair<C2S_CheckNickName, S2C_CheckNickName>(Protocol.CHECK_NICKNAME_ACK, res => AccountMgr.Instance.Recv_CheckNickName(res));
            SetPair<C2S_ChangeNickName, S2C_ChangeNickName>(Protocol.CHANGE_NICKNAME_ACK, res => AccountMgr.Instance.Recv_ChangeNickName(res));
            SetPair<C2S_HeroLock, S2C_HeroLock>(Protocol.HERO_LOCK_ACK, res => ActorDataMgr.Instance.Recv_HeroLock(res));
            SetPair<C2S_SellHero, S2C_SellHero>(Protocol.SELL_HERO_ACK, res => ActorDataMgr.Instance.Recv_SellHero(res));
            SetPair<C2S_HeroGrowup, S2C_HeroGrowup>(Protocol.HERO_GROWUP_ACK, res => ActorDataMgr.Instance.Recv_HeroGrowup(res));
            SetPair<C2S_HeroPromote, S2C_HeroPromote>(Protocol.HERO_PROMOTE_ACK, res => ActorDataMgr.Instance.Recv_HeroPromote(res));
            SetPair<C2S_HeroTranscend, S2C_HeroTranscend>(Protocol.HERO_TRANSCEND_ACK, res => ActorDataMgr.Instance.Recv_HeroTranscend(res));
            SetPair<C2S_ChangeProfileHero, S2C_ChangeProfileHero>(Protocol.CHANGE_PROFILE_HERO_ACK, res => ActorDataMgr.Instance.Recv_ChangeProfileHero(res));
            SetPair<C2S_SetAwakeSkill, S2C_SetAwakeSkill>(Protocol.SET_AWAKE_SKILL_ACK, res => ActorDataMgr.Instance.Recv_SetAwakeSkill(res));
            SetPair<C2S_ExpandHeroSlot, S2C_ExpandHeroSlot>(Protocol.EXPAND_HERO_SLOT_ACK, res => AccountMgr.Instance.Recv_ExpandHeroSlot(res));
            SetPair<C2S_TutorialComplete, S2C_TutorialComplete>(Protocol.TUTORIAL_COMPLETE_ACK, res => AccountMgr.Instance.Recv_TutorialComplete(res));
            SetPair<C2S_SaveBattleTeam, S2C_SaveBattleTeam>(Protocol.SAVE_BATTLE_TEAM_ACK, res => BattleTeamMgr.Instance.Recv_SaveBattleTeam(res));
            SetPair<C2S_ContentsOnOff, S2C_ContentsOnOff>(Protocol.CONTENTS_ON_OFF_ACK, res => ContentsUnlockChecker.Instance.Recv_ContentsOnOff(res));
            SetPair<C2S_RuneList, S2C_RuneList>(Protocol.RUNE_LIST_ACK, res => RuneDataMgr.Instance.Recv_RuneList(res));
            SetPair<C2S_AccessoryList, S2C_AccessoryList>(Protocol.ACCESSORY_LIST_ACK, res => AccessoryDataMgr.Instance.Recv_AccessoryList(res));
            SetPair<C2S_ShopBuy, S2C_ShopBuy>(Protocol.SHOP_BUY_ACK, res => ShopMgr.Instance.Recv_ShopBuy(res));
            SetPair<C2S_ActorSummon, S2C_ActorSummon>(Protocol.ACTOR_SUMMON_ACK, res => TempleMgr.Instance.Recv_ActorSummon(res));
            SetPair<C2S_MailList, S2C_MailList>(Protocol.MAIL_LIST_ACK, res => MailDataMgr.Instance.Recv_MailList(res));
            SetPair<C2S_MissionReward, S2C_MissionReward>(Protocol.MISSION_REWARD_ACK, res => MissionMgr.Instance.Recv_MissionReward(res));
            SetPair<C2S_FriendList, S2C_FriendList>(Protocol.FRIEND_LIST_ACK, res => FriendDataMgr.Instance.Recv_FriendList(res));
            SetPair<C2S_Roulette, S2C_Roulette>(Protocol.ROULETTE_ACK, res => RouletteDataMgr.Instance.Recv_Roulette(res));
            SetPair<C2S_FriendRecommandList, S2C_FriendRecommandList>(Protocol.FRIEND_RECOMMAND_LIST_ACK, res => FriendDataMgr.Instance.Recv_FriendRecommandList(res));
            SetPair<C2S_FriendRequest, S2C_FriendRequest>(Protocol.FRIEND_REQUEST_ACK, res => FriendDataMgr.Instance.Recv_FriendRequest(res));
            SetPair<C2S_FriendAccept, S2C_FriendAccept>(Protocol.FRIEND_ACCEPT_ACK, res => FriendDataMgr.Instance.Recv_FriendAccept(res));
            SetPair<C2S_FriendRefuse, S2C_FriendRefuse>(Protocol.FRIEND_REFUSE_ACK, res => FriendDataMgr.Instance.Recv_FriendRefuse(res));
            SetPair<C2S_FriendSendPoint, S2C_FriendSendPoint>(Protocol.FRIEND_SEND_POINT_ACK, res => FriendDataMgr.Instance.Recv_FriendSendPoint(res));
            SetPair<C2S_RouletteInfo, S2C_RouletteInfo>(Protocol.ROULETTE_INFO_ACK, res => RouletteDataMgr.Instance.Recv_RouletteInfo(res));
            SetPair<C2S_GuildInfo, S2C_GuildInfo>(Protocol.GUILD_INFO_ACK, res => GuildMgr.Instance.Recv_GuildInfo(res));
            SetPair<C2S_GuildRecommandList, S2C_GuildRecommandList>(Protocol.GUILD_RECOMMAND_LIST_ACK, res => GuildMgr.Instance.Recv_GuildRecommandList(res));
            SetPair<C2S_GuildSearch, S2C_GuildSearch>(Protocol.GUILD_SEARCH_ACK, res => GuildMgr.Instance.Recv_GuildSearch(res));
            SetPair<C2S_GuildCheckName, S2C_GuildCheckName>(Protocol.GUILD_CHECK_NAME_ACK, res => GuildMgr.Instance.Recv_GuildCheckName(res));
            SetPair<C2S_GuildCreate, S2C_GuildCreate>(Protocol.GUILD_CREATE_ACK, res => GuildMgr.Instance.Recv_GuildCreate(res));
            SetPair<C2S_GuildJoin, S2C_GuildJoin>(Protocol.GUILD_JOIN_ACK, res => GuildMgr.Instance.Recv_GuildJoin(res));
            SetPair<C2S_GuildJoinRequestList, S2C_GuildJoinRequestList>(Protocol.GUILD_JOIN_REQUEST_LIST_ACK, res => GuildMgr.Instance.Recv_GuildJoinRequestList(res));
            SetPair<C2S_GuildJoinAccept, S2C_GuildJoinAccept>(Protocol.GUILD_JOIN_ACCEPT_ACK, res => GuildMgr.Instance.Recv_GuildJoinAccept(res));
            SetPair<C2S_GuildChangeMaster, S2C_GuildChangeMaster>(Protocol.GUILD_CHANGE_MASTER_ACK, res => GuildMgr.Instance.Recv_GuildChangeMaster(res));
            SetPair<C2S_GuildBanish, S2C_GuildBanish>(Protocol.GUILD_BANISH_ACK, res => GuildMgr.Instance.Recv_GuildBanish(res));
            SetPair<C2S_GuildLeave, S2C_GuildLeave>(Protocol.GUILD_LEAVE_ACK, res => GuildMgr.Instance.Recv_GuildLeave(res));
            SetPair<C2S_GuildDestroy, S2C_GuildDestroy>(Protocol.GUILD_DESTROY_ACK, res => GuildMgr.Instance.Recv_GuildDestroy(res));
            SetPair<C2S_GuildLogList, S2C_GuildLogList>(Protocol.GUILD_LOG_LIST_ACK, res => GuildMgr.Instance.Recv_GuildLogList(res));
            SetPair<C2S_GuildPostWrite, S2C_GuildPostWrite>(Protocol.GUILD_POST_WRITE_ACK, res => GuildMgr.Instance.Recv_GuildPostWrite(res));
            SetPair<C2S_GWarRegister, S2C_GWarRegister>(Protocol.GWAR_REGISTER_ACK, res => GuildWarMgr.Instance.Recv_GWarRegister(res));
            SetPair<C2S_GWarInfo, S2C_GWarInfo>(Protocol.GWAR_INFO_ACK, res => GuildWarMgr.Instance.Recv_GWarInfo(res));
            SetPair<C2S_GWarRankList, S2C_GWarRankList>(Protocol.GWAR_RANK_LIST_ACK, res => GuildWarMgr.Instance.Recv_GWarRankList(res));
            SetPair<C2S_GWarMatchingList, S2C_GWarMatchingList>(Protocol.GWAR_MATCHING_LIST_ACK, res => GuildWarMgr.Instance.Recv_GWarMatchingList(res));
            SetPair<C2S_GWarBeforeMatchTowerLog, S2C_GWarBeforeMatchTowerLog>(Protocol.GWAR_BEFORE_MATCH_TOWER_LOG_ACK, res => GuildWarMgr.Instance.Recv_GWarBeforeMatchTowerLog(res));
            SetPair<C2S_GWarBeforeMatchPlayerList, S2C_GWarBeforeMatchPlayerList>(Protocol.GWAR_BEFORE_MATCH_PLAYER_LIST_ACK, res => GuildWarMgr.Instance.Recv_GWarBeforeMatchPlayerList(res));
            SetPair<C2S_GWarEntryAttack, S2C_GWarEntryAttack>(Protocol.GWAR_ENTRY_ATTACK_ACK, res => GuildWarMgr.Instance.Recv_GWarEntryAttack(res));
            SetPair<C2S_GWarHasDefenseTeamMemberList, S2C_GWarHasDefenseTeamMemberList>(Protocol.GWAR_HAS_DEFENSE_TEAM_MEMBER_LIST_ACK, res => GuildWarMgr.Instance.Recv_GWarHasDefenseTeamMemberList(res));
            SetPair<C2S_GWarEntryDefense, S2C_GWarEntryDefense>(Protocol.GWAR_ENTRY_DEFENSE_ACK, res => GuildWarMgr.Instance.Recv_GWarEntryDefense(res));
            SetPair<C2S_GWarBattleInfo, S2C_GWarBattleInfo>(Protocol.GWAR_BATTLE_INFO_ACK, res => GuildWarMgr.Instance.Recv_GWarBattleInfo(res));
            SetPair<C2S_GWarTowerLog, S2C_GWarTowerLog>(Protocol.GWAR_TOWER_LOG_ACK, res => GuildWarMgr.Instance.Recv_GWarTowerLog(res));
            SetPair<C2S_GWarMatchLogList, S2C_GWarMatchLogList>(Protocol.GWAR_MATCH_LOG_LIST_ACK, res => GuildWarMgr.Instance.Recv_GWarMatchLogList(res));
            SetPair<C2S_GWarPlayLogList, S2C_GWarPlayLogList>(Protocol.GWAR_PLAY_LOG_LIST_ACK, res => GuildWarMgr.Instance.Recv_GWarPlayLogList(res));
            SetPair<C2S_GuildRaidRankList, S2C_GuildRaidRankList>(Protocol.GUILD_RAID_RANK_LIST_ACK, res => GuildRaidMgr.Instance.Recv_GuildRaidRankList(res));
            SetPair<C2S_GuildRaidMemberRankList, S2C_GuildRaidMemberRankList>(Protocol.GUILD_RAID_MEMBER_RANK_LIST_ACK, res => GuildRaidMgr.Instance.Recv_GuildRaidMemberRankList(res));
            SetPair<C2S_GuildRaidInfo, S2C_GuildRaidInfo>(Protocol.GUILD_RAID_INFO_ACK, res => GuildRaidMgr.Instance.Recv_GuildRaidInfo(res));
            SetPair<C2S_ScenarioInfo, S2C_ScenarioInfo>(Protocol.SCENARIO_INFO_ACK, res => AdventureDataMgr.Instance.Recv_ScenarioInfo(res));
            SetPair<C2S_EndlessTowerRankList, S2C_EndlessTowerRankList>(Protocol.ENDLESS_TOWER_RANK_LIST_ACK, res => EndlessTowerDataMgr.Instance.Recv_EndlessTowerRankList(res));
            SetPair<C2S_StartExploreMission, S2C_StartExploreMission>(Protocol.START_EXPLORE_MISSION_ACK, res => ExploreMissionMgr.Instance.Recv_StartExploreMission(res));
            SetPair<C2S_ExploreFinish, S2C_ExploreFinish>(Protocol.EXPLORE_FINISH_ACK, res => ExploreTeamDataMgr.Instance.Recv_ExploreFinish(res));
            SetPair<C2S_WebMissionReward, S2C_WebMissionReward>(Protocol.WEB_MISSION_REWARD_ACK, res => WebMissionDataMgr.Instance.Recv_WebMissionReward(res));
            SetPair<C2S_LevelupPackageReward, S2C_LevelupPackageReward>(Protocol.LEVELUP_PACKAGE_REWARD_ACK, res => GameEventMgr.Instance.Recv_LevelupPackageReward(res));
            SetPair<C2S_SuccessRank, S2C_SuccessRank>(Protocol.SUCCESS_RANK_ACK, res => SuccessRankMgr.Instance.Recv_SuccessRank(res));
            // Equipment and economy
            SetPair<C2S_ShopLimitList, S2C_ShopLimitList>(Protocol.SHOP_LIMIT_LIST_ACK, res => ShopMgr.Instance.Recv_ShopLimitList(res));
            SetPair<C2S_RandomShopList, S2C_RandomShopList>(Protocol.RANDOM_SHOP_LIST_ACK, res => ShopMgr.Instance.Recv_RandomShopList(res));
            SetPair<C2S_RandomShopBuy, S2C_RandomShopBuy>(Protocol.RANDOM_SHOP_BUY_ACK, res => ShopMgr.Instance.Recv_RandomShopBuy(res));
            SetPair<C2S_MailReceive, S2C_MailReceive>(Protocol.MAIL_RECEIVE_ACK, res => MailDataMgr.Instance.Recv_MailReceive(res));
            SetPair<C2S_MissionList, S2C_MissionList>(Protocol.MISSION_LIST_ACK, res => MissionMgr.Instance.Recv_MissionList(res));
            SetPair<C2S_AchieveReward, S2C_AchieveReward>(Protocol.ACHIEVE_REWARD_ACK, res => MissionMgr.Instance.Recv_AchieveReward(res));
            SetPair<C2S_AttendanceInfo, S2C_AttendanceInfo>(Protocol.ATTENDANCE_INFO_ACK, res => GameEventMgr.Instance.Recv_AttendanceInfo(res));
            SetPair<C2S_ActorCombine, S2C_ActorCombine>(Protocol.ACTOR_COMBINE_ACK, res => TempleMgr.Instance.Recv_ActorCombine(res));
            SetPair<C2S_MileageInfo, S2C_MileageInfo>(Protocol.MILEAGE_INFO_ACK, res => TempleMgr.Instance.Recv_MileageInfo(res));
            SetPair<C2S_MileageReward, S2C_MileageReward>(Protocol.MILEAGE_REWARD_ACK, res => TempleMgr.Instance.Recv_MileageReward(res));
            SetPair<C2S_RuneEquip, S2C_RuneEquip>(Protocol.RUNE_EQUIP_ACK, res => RuneDataMgr.Instance.Recv_RuneEquip(res));
            SetPair<C2S_RuneSell, S2C_RuneSell>(Protocol.RUNE_SELL_ACK, res => RuneDataMgr.Instance.Recv_RuneSell(res));
            SetPair<C2S_RuneEnhance, S2C_RuneEnhance>(Protocol.RUNE_ENHANCE_ACK, res => RuneDataMgr.Instance.Recv_RuneEnhance(res));
            SetPair<C2S_RuneCraft, S2C_RuneCraft>(Protocol.RUNE_CRAFT_ACK, res => RuneDataMgr.Instance.Recv_RuneCraft(res));
            SetPair<C2S_Transmute, S2C_Transmute>(Protocol.TRANSMUTE_ACK, res => RuneDataMgr.Instance.Recv_Transmute(res));
            SetPair<C2S_RuneOptionChange, S2C_RuneOptionChange>(Protocol.RUNE_OPTION_CHANGE_ACK, res => RuneDataMgr.Instance.Recv_RuneOptionChange(res));
            SetPair<C2S_AccessoryEquip, S2C_AccessoryEquip>(Protocol.ACCESSORY_EQUIP_ACK, res => AccessoryDataMgr.Instance.Recv_AccessoryEquip(res));
            SetPair<C2S_AccessorySell, S2C_AccessorySell>(Protocol.ACCESSORY_SELL_ACK, res => AccessoryDataMgr.Instance.Recv_AccessorySell(res));
            SetPair<C2S_AccessoryEnhance, S2C_AccessoryEnhance>(Protocol.ACCESSORY_ENHANCE_ACK, res => AccessoryDataMgr.Instance.Recv_AccessoryEnhance(res));

            // Game modes: the player's state in the modes, asked for after the login; the arenas'
            // lists, my ranking and the battle results go to the arena's battle handle
            SetPair<C2S_UserState, S2C_UserState>(Protocol.USER_STATE_ACK, res => ArenaDataMgr.Instance.Recv_UserState(res));
            AddRecv<S2C_UserState>(Protocol.USER_STATE_ACK, res => EndlessTowerDataMgr.Instance.Recv_UserState(res));
            AddRecv<S2C_UserState>(Protocol.USER_STATE_ACK, res => AccountMgr.Instance.InitTicket(res.ticket));
            AddRecv<S2C_UserState>(Protocol.USER_STATE_ACK, res => ExploreMissionMgr.Instance.Recv_UserState(res));
            // These casts throw if the handle kept for the map type is of another type, and fail
            // on the member call if there is none.
            AddRecv<S2C_UserState>(Protocol.USER_STATE_ACK, res => ((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).Init(res.expedition));
            // The rotation is set before InitEndTimeList runs on the same handle, because
            // receivers run in the order added.
            AddRecv<S2C_UserState>(Protocol.USER_STATE_ACK, res => ((BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon)).curRotationID = res.specialDungeonRotation);
            AddRecv<S2C_UserState>(Protocol.USER_STATE_ACK, res => ((BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon)).InitEndTimeList(res.specialDungeonExpires));
            AddRecv<S2C_UserState>(Protocol.USER_STATE_ACK, res => ((BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid)).InitEndTimeList(res.ancientGodRaid));
            AddRecv<S2C_UserState>(Protocol.USER_STATE_ACK, res => GameEventMgr.Instance.InitGameEvent(res.gameEvents));
            // After the login reply, the state request is sent only once the earlier receivers for
            // this id have run: NetworkMgr first, then AccountMgr.
            AddRecv<S2C_AccountLogin>(Protocol.ACCOUNT_LOGIN_ACK, res => NetworkMgr.GetInstance().Request(new C2S_UserState()));
            // Added last, so the scenario request follows the user state request.
            AddRecv<S2C_AccountLogin>(Protocol.ACCOUNT_LOGIN_ACK, res => AdventureDataMgr.Instance.TryScenarioInfo());
            // 306 pairs here rather than with the arena group above; only the number matters.
            SetPair<C2S_PVPRankingList, S2C_PVPRankingList>(Protocol.PVP_RANKING_LIST_ACK, res => ArenaDataMgr.Instance.Recv_PVPRankingList(res));
            AddRecv<S2C_PVPRankingInfo>(Protocol.PVP_RANKING_INFO_ACK, res => ((BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena)).Recv_PVPRankingInfo(res));
            // The data manager takes the match list before the arena handle does.
            AddRecv<S2C_PVPMatchList>(Protocol.PVP_MATCH_LIST_ACK, res => ArenaDataMgr.Instance.Recv_PVPMatchList(res));
            AddRecv<S2C_PVPMatchList>(Protocol.PVP_MATCH_LIST_ACK, res => ((BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena)).Recv_PVPMatchList(res));
            AddRecv<S2C_PVPMatchInfo>(Protocol.PVP_MATCH_INFO_ACK, res => ((BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena)).Recv_PVPMatchInfo(res));
            AddRecv<S2C_PVPHistoryList>(Protocol.PVP_HISTORY_LIST_ACK, res => ((BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena)).Recv_PVPRecordList(res));
            AddRecv<S2C_PlayPVPFinish>(Protocol.PLAY_PVP_FINISH_ACK, res => ((BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena)).Recv_FinishPVP(res));
            // The ticket is refreshed after the arena handle has handled the finish.
            AddRecv<S2C_PlayPVPFinish>(Protocol.PLAY_PVP_FINISH_ACK, res => AccountMgr.Instance.InitTicket(res.ticket));
            AddRecv<S2C_PVMRankingInfo>(Protocol.PVM_RANKING_INFO_ACK, res => ((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).Recv_PVPRankingInfo(res));
            AddRecv<S2C_PVMMatchList>(Protocol.PVM_MATCH_LIST_ACK, res => ArenaDataMgr.Instance.Recv_PVMMatchList(res));
            AddRecv<S2C_PVMMatchList>(Protocol.PVM_MATCH_LIST_ACK, res => ((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).Recv_PVPMatchList(res));
            AddRecv<S2C_PVMMatchInfo>(Protocol.PVM_MATCH_INFO_ACK, res => ((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).Recv_PVPMatchInfo(res));
            AddRecv<S2C_PVMHistoryList>(Protocol.PVM_HISTORY_LIST_ACK, res => ((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).Recv_PVPRecordList(res));
            AddRecv<S2C_PlayPVMFinish>(Protocol.PLAY_PVM_FINISH_ACK, res => ((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).Recv_FinishPVP(res));
            AddRecv<S2C_PlayPVMFinish>(Protocol.PLAY_PVM_FINISH_ACK, res => AccountMgr.Instance.InitTicket(res.ticket));
            AddRecv<S2C_TeamPVPRankingInfo>(Protocol.TEAMPVP_RANKING_INFO_ACK, res => ((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).Recv_TeamPVPRankingInfo(res));
            AddRecv<S2C_TeamPVPHistoryList>(Protocol.TEAMPVP_HISTORY_LIST_ACK, res => ((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).Recv_TeamPVPRecordList(res));
            AddRecv<S2C_PlayTeamPVPStartMatch>(Protocol.PLAY_TEAMPVP_START_MATCH_ACK, res => ((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).Recv_TeamPVPStartMatch(res));
            AddRecv<S2C_PlayTeamPVPFinish>(Protocol.PLAY_TEAMPVP_FINISH_ACK, res => ((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).Recv_TeamPVPFinish(res));
            AddRecv<S2C_PlayTeamPVPFinish>(Protocol.PLAY_TEAMPVP_FINISH_ACK, res => AccountMgr.Instance.InitTicket(res.ticket));
            AddRecv<S2C_PVWHistoryList>(Protocol.PVW_HISTORY_LIST_ACK, res => ((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld)).Recv_TeamPVPRecordList(res));
            AddRecv<S2C_PVWRankingInfo>(Protocol.PVW_RANKING_INFO_ACK, res => ((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld)).Recv_PVWRankingInfo(res));
            AddRecv<S2C_PlayPVWStartMatch>(Protocol.PLAY_PVW_START_MATCH_ACK, res => ((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld)).Recv_TeamPVPStartMatch(res));
            AddRecv<S2C_PlayPVWFinish>(Protocol.PLAY_PVW_FINISH_ACK, res => ((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld)).Recv_TeamPVPFinish(res));
            AddRecv<S2C_PlayPVWFinish>(Protocol.PLAY_PVW_FINISH_ACK, res => AccountMgr.Instance.InitTicket(res.ticket));
            AddRecv<S2C_ExpeditionInfo>(Protocol.EXPEDITION_INFO_ACK, res => ((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).Recv_ExpeditionInfo(res));
            AddRecv<S2C_PlayExpeditionGameStart>(Protocol.PLAY_EXPEDITION_GAME_START_ACK, res => ((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).Recv_PlayExpeditionGameStart(res));
            AddRecv<S2C_PlayExpeditionContinue>(Protocol.PLAY_EXPEDITION_CONTINUE_ACK, res => ((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).Recv_PlayExpeditionContinue(res));
            AddRecv<S2C_ExpeditionSupplyUpgrade>(Protocol.EXPEDITION_SUPPLY_UPGRADE_ACK, res => ((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).Recv_ExpeditionSupplyUpgrade(res));
            AddRecv<S2C_PlayExpeditionGiveup>(Protocol.PLAY_EXPEDITION_GIVEUP_ACK, res => ((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).Recv_PlayExpeditionGiveup(res));
            AddRecv<S2C_PlayExpeditionStageContinue>(Protocol.PLAY_EXPEDITION_STAGE_CONTINUE_ACK, res => ((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).Recv_PlayExpeditionStageContinue(res));
        }

        /// <summary>
        /// Pairs TReq with TRes under id. recv, if given, takes each response that arrives without
        /// an error; a response with an error goes to NetworkErrorHandler instead.
        /// </summary>
        static void SetPair<TReq, TRes>(Protocol id, Action<TRes> recv) where TReq : IExtensible where TRes : IExtensible
        {
            // The id is given to ProtoTypeId as well as kept here, so both lookups agree on the
            // pair.
            ProtoTypeId.SetPair<TReq, TRes>((int)id);

            Entry entry = new Entry();
            entry.requestType = typeof(TReq);
            entry.responseType = typeof(TRes);
            // The stream is read as TRes, so Find(id).parse yields the type paired with that id.
            entry.parse = stream => ProtoSerializer.Deserialize<TRes>(stream);
            // The indexer assigns, so setting the same id again replaces the entry and drops its
            // receivers.
            _entries[(int)id] = entry;

            // A null recv leaves entry.recv null until AddRecv is called for this id.
            if (recv != null)
                AddRecv<TRes>(id, recv);
        }

        /// <summary>
        /// Adds another receiver to a pair already set; receivers run in the order added.
        /// </summary>
        static void AddRecv<TRes>(Protocol id, Action<TRes> recv) where TRes : IExtensible
        {
            // The indexer throws when no pair is set for id yet, so SetPair must run first. += on
            // a null delegate makes this the first receiver. The cast throws unless TRes is the
            // response type given to SetPair for this id.
            _entries[(int)id].recv += res => recv((TRes)res);
        }

        /// <summary>
        /// The pair registered under id, or null.
        /// </summary>
        public static Entry Find(int id)
        {
            // TryGetValue leaves entry null for an unknown id, which is what gets returned.
            Entry entry;
            _entries.TryGetValue(id, out entry);
            return entry;
        }
    }
}
