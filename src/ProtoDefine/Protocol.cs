namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// Protocol ids of the game server. One id names a C2S/S2C pair (ProtocolRegister); the
    /// request carries it and the response echoes it. The NetworkFSM_* states allow ids by number,
    /// so an id must lie in the range of the states that may send it:
    ///   1-99 always allowed (NetworkMgr.AddAllowProtocol_Always),
    ///   220, 300-323 and the other single ids of NetworkFSM_Lobby, 312/314-320 the battle states,
    ///   530-549 rune, 700-719 shop, 1000-1019 friend, 1100-1119 explore, 1210-1219 assessment
    ///   (the NetworkMgr.AddAllowProtocol_* groups), 1501-1551 guild, 1601-1645 guild war,
    ///   1701-1732 guild raid (NetworkFSM_Lobby).
    /// </summary>
    public enum Protocol
    {
        // Account (always allowed)
        LOGIN_ACK                           = 1,
        /// <summary>
        /// Values go on the wire and are named explicitly, so members can be moved freely but their
        /// numbers must stay.
        /// </summary>
        ACCOUNT_LOGIN_ACK                   = 2,
        ACCOUNT_REGISTER_ACK                = 3,
        ACCOUNT_CHANGE_PUSH_OPTION_ACK      = 4,

        // Lobby
        OTHER_PLAYER_TEAM_ACK               = 220,

        // Arena
        PVP_RANKING_INFO_ACK                = 300,
        /// <summary>
        /// Numbers need not follow the member order, as 306 further down shows. An id must not
        /// repeat one in use: ProtocolRegister keeps one entry per number, and a later SetPair
        /// would replace the earlier one.
        /// </summary>
        PVP_MATCH_LIST_ACK                  = 311,
        PLAY_PVP_FINISH_ACK                 = 312,
        PVP_MATCH_INFO_ACK                  = 313,
        PLAY_TEAMPVP_START_MATCH_ACK        = 314,
        PLAY_TEAMPVP_FINISH_ACK             = 315,
        PVM_MATCH_LIST_ACK                  = 316,
        PLAY_PVM_FINISH_ACK                 = 317,
        PVM_MATCH_INFO_ACK                  = 318,
        PLAY_PVW_START_MATCH_ACK            = 319,
        PLAY_PVW_FINISH_ACK                 = 320,
        PVP_HISTORY_LIST_ACK                = 323,
        PVP_RANKING_LIST_ACK                = 306,
        PVM_RANKING_INFO_ACK                = 900,
        PVM_HISTORY_LIST_ACK                = 901,
        TEAMPVP_RANKING_INFO_ACK            = 902,
        TEAMPVP_HISTORY_LIST_ACK            = 643,
        PVW_HISTORY_LIST_ACK                = 644,
        PVW_RANKING_INFO_ACK                = 645,

        // Battle (scenario and the other maps played through BattleHandle; allowed in the lobby)
        PLAY_GAME_START_ACK                 = 600,
        /// <summary>
        /// These replies go to the current battle handle, not to a fixed map's handle.
        /// </summary>
        PLAY_GAME_FINISH_ACK                = 601,
        PLAY_GAME_CONTINUE_ACK              = 602,

        // Hero dungeon: the friends' hero dungeons
        HERO_DUNGEON_LIST_ACK               = 646,

        // Game modes: the player's state after the login
        USER_STATE_ACK                      = 304,

        // Expedition
        EXPEDITION_INFO_ACK                 = 610,
        PLAY_EXPEDITION_GAME_START_ACK      = 611,
        EXPEDITION_SUPPLY_UPGRADE_ACK       = 613,
        PLAY_EXPEDITION_GIVEUP_ACK          = 615,
        PLAY_EXPEDITION_STAGE_CONTINUE_ACK  = 616,
        PLAY_EXPEDITION_CONTINUE_ACK        = 617,

        // Assessment (hero community)
        HERO_COMMUNITY_LIST_ACK             = 1210,
        /// <summary>
        /// 1211 to 1215 sit in the assessment group 1210-1219; a new assessment id must stay within
        /// it to be allowed.
        /// </summary>
        HERO_COMMUNITY_HERO_INFO_ACK        = 1211,
        HERO_COMMUNITY_WRITE_COMMENT_ACK    = 1212,
        HERO_COMMUNITY_REMOVE_COMMENT_ACK   = 1213,
        HERO_COMMUNITY_CRIME_REPORT_ACK     = 1214,
        HERO_COMMUNITY_RECOMMAND_ACK        = 1215,

        // Managers: account, heroes, goods, social and contents
        CHECK_NICKNAME_ACK                  = 5,
        /// <summary>
        /// 5 to 8 lie in 1-99, so nickname, hero slot and tutorial replies are allowed in every
        /// state.
        /// </summary>
        CHANGE_NICKNAME_ACK                 = 6,
        EXPAND_HERO_SLOT_ACK                = 7,
        TUTORIAL_COMPLETE_ACK               = 8,
        SCENARIO_INFO_ACK                   = 213,
        MAIL_LIST_ACK                       = 214,
        MISSION_REWARD_ACK                  = 215,
        SAVE_BATTLE_TEAM_ACK                = 216,
        CONTENTS_ON_OFF_ACK                 = 322,
        HERO_LOCK_ACK                       = 400,
        SELL_HERO_ACK                       = 401,
        HERO_GROWUP_ACK                     = 402,
        HERO_PROMOTE_ACK                    = 403,
        HERO_TRANSCEND_ACK                  = 404,
        CHANGE_PROFILE_HERO_ACK             = 405,
        SET_AWAKE_SKILL_ACK                 = 411,
        ACCESSORY_LIST_ACK                  = 521,
        RUNE_LIST_ACK                       = 530,
        ENDLESS_TOWER_RANK_LIST_ACK         = 640,
        SUCCESS_RANK_ACK                    = 641,
        SHOP_BUY_ACK                        = 700,
        ACTOR_SUMMON_ACK                    = 701,
        /// <summary>
        /// The roulette ids 1001 and 1007 lie in the friend group 1000-1019, so they are allowed
        /// wherever friend ids are.
        /// </summary>
        FRIEND_LIST_ACK                     = 1000,
        ROULETTE_ACK                        = 1001,
        FRIEND_RECOMMAND_LIST_ACK           = 1002,
        FRIEND_REQUEST_ACK                  = 1003,
        FRIEND_ACCEPT_ACK                   = 1004,
        FRIEND_REFUSE_ACK                   = 1005,
        FRIEND_SEND_POINT_ACK               = 1006,
        ROULETTE_INFO_ACK                   = 1007,
        START_EXPLORE_MISSION_ACK           = 1100,
        EXPLORE_FINISH_ACK                  = 1101,
        WEB_MISSION_REWARD_ACK              = 1200,
        LEVELUP_PACKAGE_REWARD_ACK          = 1400,
        GUILD_INFO_ACK                      = 1501,
        GUILD_RECOMMAND_LIST_ACK            = 1502,
        GUILD_SEARCH_ACK                    = 1503,
        GUILD_CHECK_NAME_ACK                = 1511,
        GUILD_CREATE_ACK                    = 1512,
        GUILD_JOIN_ACK                      = 1513,
        GUILD_JOIN_REQUEST_LIST_ACK         = 1521,
        GUILD_JOIN_ACCEPT_ACK               = 1522,
        GUILD_CHANGE_MASTER_ACK             = 1531,
        GUILD_BANISH_ACK                    = 1532,
        GUILD_LEAVE_ACK                     = 1533,
        GUILD_DESTROY_ACK                   = 1534,
        GUILD_LOG_LIST_ACK                  = 1541,
        GUILD_POST_WRITE_ACK                = 1542,
        /// <summary>
        /// Guild war ids must stay in 1601-1645 to be allowed in the lobby.
        /// </summary>
        GWAR_REGISTER_ACK                   = 1601,
        GWAR_INFO_ACK                       = 1602,
        GWAR_RANK_LIST_ACK                  = 1603,
        GWAR_HAS_DEFENSE_TEAM_MEMBER_LIST_ACK = 1604,
        GWAR_ENTRY_DEFENSE_ACK              = 1605,
        GWAR_ENTRY_ATTACK_ACK               = 1606,
        GWAR_MATCHING_LIST_ACK              = 1611,
        GWAR_BEFORE_MATCH_TOWER_LOG_ACK     = 1612,
        GWAR_BEFORE_MATCH_PLAYER_LIST_ACK   = 1613,
        GWAR_BATTLE_INFO_ACK                = 1621,
        GWAR_TOWER_LOG_ACK                  = 1622,
        GWAR_MATCH_LOG_LIST_ACK             = 1631,
        GWAR_PLAY_LOG_LIST_ACK              = 1633,
        /// <summary>
        /// Guild raid ids must stay in 1701-1732 to be allowed in the lobby.
        /// </summary>
        GUILD_RAID_RANK_LIST_ACK            = 1701,
        GUILD_RAID_MEMBER_RANK_LIST_ACK     = 1702,
        GUILD_RAID_INFO_ACK                 = 1711,

        // Equipment and economy
        SHOP_LIMIT_LIST_ACK                 = 702,
        RANDOM_SHOP_LIST_ACK                = 703,
        RANDOM_SHOP_BUY_ACK                 = 704,
        MAIL_RECEIVE_ACK                    = 111,
        MISSION_LIST_ACK                    = 101,
        ACHIEVE_REWARD_ACK                  = 104,
        ATTENDANCE_INFO_ACK                 = 730,
        ACTOR_COMBINE_ACK                   = 705,
        MILEAGE_INFO_ACK                    = 706,
        MILEAGE_REWARD_ACK                  = 707,
        RUNE_EQUIP_ACK                      = 531,
        RUNE_SELL_ACK                       = 532,
        RUNE_ENHANCE_ACK                    = 533,
        RUNE_CRAFT_ACK                      = 534,
        TRANSMUTE_ACK                       = 535,
        RUNE_OPTION_CHANGE_ACK              = 536,
        ACCESSORY_EQUIP_ACK                 = 522,
        ACCESSORY_SELL_ACK                  = 523,
        ACCESSORY_ENHANCE_ACK               = 524,
    }

    /// <summary>
    /// Packet ids named by the NetworkFSM_* states. They share the wire's protocol field with
    /// Protocol, so they sit in a range of their own.
    /// </summary>
    public enum PKT_ID
    {
        /// <summary>
        /// These start at 2001, above every Protocol value; because both share the protocol field,
        /// a Protocol member must never take a number from 2001 to 2010.
        /// </summary>
        PKT_CG_LIVE_EVENT_REQ_C             = 2001,
        PKT_GC_ACCOUNT_BALANCE_ACK          = 2002,
        PKT_GC_ACCOUNT_BLOCK_NTF            = 2003,
        PKT_GC_LOGOUT_ACK                   = 2004,
        PKT_CS_GAME_LOADING_COMPLETE_NFY    = 2005,
        PKT_GC_BATTLE_START_ACK             = 2006,
        PKT_CS_EXPEDITION_ENTRY_NFY         = 2007,
        PKT_CS_EXPEDITION_CHOICE_NFY        = 2008,
        PKT_GC_EXPEDITION_CHOICE_ACK        = 2009,
        PKT_GC_GUILDSIEGE_BATTLE_START_ACK  = 2010,
    }
}
