// Stand-in for the game server's handling of the managers' requests: account, heroes, goods,
// social and content lists, answered from the one account of the seed. No game rules: prices are
// the sheet rows' (summon, hero sale), rewards (but the level-up package's) and rankings (but the
// endless tower's floor order) are not worked out; what the client sends is kept or echoed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    static class ManagerAnswers
    {
        [Answer(Protocol.CHECK_NICKNAME_ACK)]
        static S2C_CheckNickName CheckNickName(Seed seed, C2S_CheckNickName req)
        {
            S2C_CheckNickName res = new S2C_CheckNickName();
            res.nickname = req.nickname;
            res.isUsable = !string.IsNullOrWhiteSpace(req.nickname) && req.nickname != seed.account.nickname;
            return res;
        }

        [Answer(Protocol.CHANGE_NICKNAME_ACK)]
        static S2C_ChangeNickName ChangeNickName(Seed seed, C2S_ChangeNickName req)
        {
            seed.account.nickname = req.nickname;
            S2C_ChangeNickName res = new S2C_ChangeNickName();
            res.nickname = seed.account.nickname;
            return res;
        }

        [Answer(Protocol.HERO_LOCK_ACK)]
        static S2C_HeroLock HeroLock(Seed seed, C2S_HeroLock req)
        {
            DefHero hero = seed.heroes.Find(h => h.heroUid == req.heroUid);
            if (hero != null)
                hero.isLock = req.isLock;

            S2C_HeroLock res = new S2C_HeroLock();
            res.heroUid = req.heroUid;
            res.isLock = hero != null && hero.isLock;
            return res;
        }

        /// <summary>
        /// Only heroes the account holds and has not locked leave it, each for its actor row's sell price.
        /// </summary>
        [Answer(Protocol.SELL_HERO_ACK)]
        static S2C_SellHero SellHero(Seed seed, C2S_SellHero req)
        {
            S2C_SellHero res = new S2C_SellHero();
            foreach (ulong uid in req.heroUids)
            {
                DefHero hero = seed.heroes.Find(h => h.heroUid == uid && !h.isLock);
                if (hero == null)
                    continue;
                GDS_ClientDefine.GDS_Actor script = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Actor>(hero.heroId);
                if (script != null)
                    EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Gold, script.SellPrice);
                seed.heroes.Remove(hero);
                res.heroUids.Add(uid);
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.SAVE_BATTLE_TEAM_ACK)]
        static S2C_SaveBattleTeam SaveBattleTeam(Seed seed, C2S_SaveBattleTeam req)
        {
            S2C_SaveBattleTeam res = new S2C_SaveBattleTeam();
            res.teamType = req.teamType;
            res.teamIndex = req.teamIndex;
            res.heroUids.AddRange(req.heroUids.ConvertAll(uid => seed.heroes.Exists(h => h.heroUid == uid) ? uid : 0UL));
            // the account keeps the team for the next login
            seed.teams.RemoveAll(t => t.teamType == res.teamType && t.teamIndex == res.teamIndex);
            seed.teams.Add(res);
            return res;
        }

        [Answer(Protocol.OTHER_PLAYER_TEAM_ACK)]
        static S2C_OtherPlayerTeam OtherPlayerTeam(Seed seed, C2S_OtherPlayerTeam req)
        {
            S2C_OtherPlayerTeam res = new S2C_OtherPlayerTeam();
            res.accountUid = req.accountUid;
            if (req.accountUid == seed.account.accountUid)
            {
                res.level = seed.account.level;
                res.nickname = seed.account.nickname;
                foreach (DefHero hero in seed.heroes)
                {
                    DefHeroDetail detail = new DefHeroDetail();
                    detail.heroUid = hero.heroUid;
                    detail.heroId = hero.heroId;
                    detail.awakeLevel = hero.awakeLevel;
                    detail.leaderSkill = hero.leaderSkill;
                    detail.transCount = hero.transCount;
                    res.heros.Add(detail);
                }
            }
            else
            {
                res = seed.otherPlayerTeams.Find(p => p.accountUid == req.accountUid) ?? res;
            }
            return res;
        }

        [Answer(Protocol.CONTENTS_ON_OFF_ACK)]
        static S2C_ContentsOnOff ContentsOnOff(Seed seed, C2S_ContentsOnOff req)
        {
            S2C_ContentsOnOff res = new S2C_ContentsOnOff();
            res.lockMapTypes.AddRange(seed.lockMapTypes);
            return res;
        }

        [Answer(Protocol.RUNE_LIST_ACK)]
        static S2C_RuneList RuneList(Seed seed, C2S_RuneList req)
        {
            S2C_RuneList res = new S2C_RuneList();
            res.runes.AddRange(seed.runes);
            return res;
        }

        [Answer(Protocol.ACCESSORY_LIST_ACK)]
        static S2C_AccessoryList AccessoryList(Seed seed, C2S_AccessoryList req)
        {
            S2C_AccessoryList res = new S2C_AccessoryList();
            res.accessories.AddRange(seed.accessories);
            return res;
        }

        /// <summary>
        /// Once the summon is paid (the summon item's count, its item row's Param2, at least one, or
        /// the shop row's price), it gives the heroes it summons under new uids: a selector scroll the
        /// hero its item row's Param names, a shop summon as many heroes as its gacha row draws (a
        /// multiple summon's count, else one), each picked at random from the actor lists of its gacha
        /// pool.
        /// </summary>
        [Answer(Protocol.ACTOR_SUMMON_ACK)]
        static S2C_ActorSummon ActorSummon(Seed seed, C2S_ActorSummon req)
        {
            S2C_ActorSummon res = new S2C_ActorSummon();
            GDS_ClientDefine.GDS_Item selector = (req.itemId > 0) ? EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Item>(req.itemId) : null;
            GDS_ClientDefine.GDS_Shop shop = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Shop>(req.shopId);
            GDS_ClientDefine.GDS_GachaMultipleActor multiple = (shop != null && GDE_ShopGoodsType.GachaMultipleActor == shop.GoodsType) ? EconomyAnswers.FindRow<GDS_ClientDefine.GDS_GachaMultipleActor>(shop.GoodsID) : null;
            GDS_ClientDefine.GDS_GachaActor pool = (shop != null) ? EconomyAnswers.FindRow<GDS_ClientDefine.GDS_GachaActor>((multiple != null) ? multiple.GachaActorID : shop.GoodsID) : null;
            List<int> heroIds = new List<int>();
            if (selector != null && GDE_ItemType.ActorSelect == selector.ItemType)
                heroIds.Add(selector.Param);
            else if (pool != null)
            {
                int[] lists = { pool.Grade1List, pool.Grade2List, pool.Grade3List, pool.Grade4List, pool.Grade5List, pool.Grade6List };
                List<int> actors = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GachaActorListMgr>().DataList.Values.Where(row => 0 < row.ListID && lists.Contains(row.ListID)).Select(row => row.Actor).ToList();
                for (int i = 0; i < ((multiple != null) ? multiple.GachaActorCount : 1) && 0 < actors.Count; ++i)
                    heroIds.Add(actors[Random.Shared.Next(actors.Count)]);
            }
            int heroCount = seed.heroes.Count;
            if (heroIds.Count > 0)
            {
                PaySummon(seed, req);
                foreach (int heroId in heroIds)
                    EconomyAnswers.GiveReward(seed, (int)GDE_RewardType.Actor, heroId, 1);
                res.heroes.AddRange(seed.heroes.GetRange(heroCount, seed.heroes.Count - heroCount));
            }
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            res.mileages.AddRange(seed.mileages);
            return res;
        }

        static void PaySummon(Seed seed, C2S_ActorSummon req)
        {
            if (req.itemId > 0)
            {
                GDS_ClientDefine.GDS_Item script = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Item>(req.itemId);
                EconomyAnswers.AddItem(seed, req.itemId, -Math.Max(1, (script != null) ? script.Param2 : 0));
                return;
            }

            GDS_ClientDefine.GDS_Shop shop = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Shop>(req.shopId);
            if (shop != null)
                EconomyAnswers.AddCurrency(seed, (int)shop.PriceType, -shop.Price);
        }

        [Answer(Protocol.MAIL_LIST_ACK)]
        static S2C_MailList MailList(Seed seed, C2S_MailList req)
        {
            S2C_MailList res = new S2C_MailList();
            res.mails.AddRange(seed.mails);
            return res;
        }

        [Answer(Protocol.FRIEND_LIST_ACK)]
        static S2C_FriendList FriendList(Seed seed, C2S_FriendList req)
        {
            S2C_FriendList res = new S2C_FriendList();
            res.friends.AddRange(seed.friends);
            res.receiveFriends.AddRange(seed.receiveFriends);
            res.sendFriends.AddRange(seed.sendFriends);
            return res;
        }

        /// <summary>
        /// The wheel stops at a random one of its eight slots and gives that gift machine row's
        /// reward (a currency's or stamina's amount is its value, as the wheel shows it).
        /// </summary>
        [Answer(Protocol.ROULETTE_ACK)]
        static S2C_Roulette Roulette(Seed seed, C2S_Roulette req)
        {
            S2C_Roulette res = new S2C_Roulette();
            res.stopIndex = Random.Shared.Next(8);
            GDS_ClientDefine.GDS_GiftMachine row = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_GiftMachine>(res.stopIndex);
            if (row != null)
                EconomyAnswers.GiveReward(seed, (int)row.RewardType, row.RewardValue, row.RewardType < GDE_RewardType.Actor || GDE_RewardType.Stamina == row.RewardType ? row.RewardValue : row.RewardCount);
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            res.stamina = seed.account.stamina;
            res.nextFreeTime = SocialAnswers.SpinRoulette(seed, req.isFree);
            return res;
        }

        /// <summary>
        /// The account's guild, when it belongs to the one the seed holds; else the guild its join request waits on.
        /// </summary>
        [Answer(Protocol.GUILD_INFO_ACK)]
        static S2C_GuildInfo GuildInfo(Seed seed, C2S_GuildInfo req)
        {
            S2C_GuildInfo res = new S2C_GuildInfo();
            if (seed.guild != null && seed.guild.guildUid == seed.account.guildUid)
            {
                res.guild = seed.guild;
                res.members.AddRange(seed.guildMembers);
            }
            else
                res.joinRequestGuild = seed.otherGuilds.Find(g => g.guildUid == seed.joinRequestGuildUid);
            if (res.joinRequestGuild != null)
                res.members.AddRange(GuildAnswers.MembersOf(seed, res.joinRequestGuild.guildUid));
            return res;
        }

        [Answer(Protocol.GWAR_REGISTER_ACK)]
        static S2C_GWarRegister GWarRegister(Seed seed, C2S_GWarRegister req)
        {
            seed.gwarSeason.isRegister = req.isRegister;
            S2C_GWarRegister res = new S2C_GWarRegister();
            res.isRegister = req.isRegister;
            return res;
        }

        [Answer(Protocol.GUILD_RAID_RANK_LIST_ACK)]
        static S2C_GuildRaidRankList GuildRaidRankList(Seed seed, C2S_GuildRaidRankList req)
        {
            S2C_GuildRaidRankList res = new S2C_GuildRaidRankList();
            res.guildRanks.AddRange(seed.guildRaidRanks);
            return res;
        }

        [Answer(Protocol.SCENARIO_INFO_ACK)]
        static S2C_ScenarioInfo ScenarioInfo(Seed seed, C2S_ScenarioInfo req)
        {
            S2C_ScenarioInfo res = new S2C_ScenarioInfo();
            res.lastMapId = seed.lastMapId;
            res.clearMapIds.AddRange(seed.clearMapIds);
            return res;
        }

        [Answer(Protocol.ENDLESS_TOWER_RANK_LIST_ACK)]
        static S2C_EndlessTowerRankList EndlessTowerRankList(Seed seed, C2S_EndlessTowerRankList req)
        {
            S2C_EndlessTowerRankList res = new S2C_EndlessTowerRankList();
            List<DefEndlessTowerRankInfo> ranks;
            if (seed.endlessTowerRanks.TryGetValue(req.difficulty, out ranks))
                res.ranks.AddRange(ranks);
            res.difficulty = req.difficulty;
            return res;
        }

        /// <summary>
        /// A floor the account cleared puts its row (its first hero, its level) in the difficulty's
        /// rank list, the list in floor order.
        /// </summary>
        internal static void EndlessTowerClear(Seed seed, int difficulty, int floor)
        {
            List<DefEndlessTowerRankInfo> ranks;
            if (!seed.endlessTowerRanks.TryGetValue(difficulty, out ranks))
                seed.endlessTowerRanks[difficulty] = ranks = new List<DefEndlessTowerRankInfo>();
            DefEndlessTowerRankInfo mine = ranks.Find(r => r.accountUid == seed.account.accountUid);
            if (mine == null)
                ranks.Add(mine = new DefEndlessTowerRankInfo { accountUid = seed.account.accountUid });
            mine.nickname = seed.account.nickname;
            mine.heroId = seed.heroes.Count > 0 ? seed.heroes[0].heroId : 0;
            mine.heroLevel = seed.account.level;
            mine.endlessTowerId = floor;
            mine.clearDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            ranks.Sort((a, b) => b.endlessTowerId.CompareTo(a.endlessTowerId));
            for (int i = 0; i < ranks.Count; ++i)
                ranks[i].rank = i + 1;
        }

        [Answer(Protocol.START_EXPLORE_MISSION_ACK)]
        static S2C_StartExploreMission StartExploreMission(Seed seed, C2S_StartExploreMission req)
        {
            // a hero already out on an exploration can't leave on another (refused)
            foreach (DefExplore other in seed.explores.Values)
                if (other.actor_list.Exists(req.actor_list.Contains))
                    return null;
            DefExplore explore = new DefExplore();
            explore.actor_list.AddRange(req.actor_list);
            explore.exploreId = req.exploreId;
            explore.startTime = DateTime.UtcNow.Ticks;
            seed.explores[req.exploreId] = explore;

            S2C_StartExploreMission res = new S2C_StartExploreMission();
            res.explore = explore;
            return res;
        }

        /// <summary>
        /// An exploration the seed holds ends: it succeeds and pays the gold and the success reward
        /// of its explore row (when the client's data sheets are loaded in this process) into the seed
        /// (a currency's amount is its reward value, as the exploration rows show it);
        /// the answer carries them and the currencies after it.
        /// </summary>
        [Answer(Protocol.EXPLORE_FINISH_ACK)]
        static S2C_ExploreFinish ExploreFinish(Seed seed, C2S_ExploreFinish req)
        {
            S2C_ExploreFinish res = new S2C_ExploreFinish();
            res.exploreId = req.exploreId;
            res.isFinish = seed.explores.Remove(req.exploreId);
            res.isSuccess = res.isFinish;

            GDS_ClientDefine.GDS_Explore script = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Explore>(req.exploreId);
            if (res.isFinish && script != null)
            {
                if (script.RewardGold > 0)
                    res.rewards.Add(new DefReward { type = (int)GDE_RewardType.Gold, value = script.RewardGold });
                if (script.SuccessReward > 0)
                    res.rewards.Add(new DefReward { type = (int)script.SuccessRewardType, value = script.SuccessReward, param = (ulong)script.SuccessRewardCount });
                EconomyAnswers.GiveReward(seed, (int)GDE_RewardType.Gold, 0, script.RewardGold);
                if (script.SuccessReward > 0)
                    EconomyAnswers.GiveReward(seed, (int)script.SuccessRewardType, script.SuccessReward, script.SuccessRewardType < GDE_RewardType.Actor ? script.SuccessReward : script.SuccessRewardCount);
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.WEB_MISSION_REWARD_ACK)]
        static S2C_WebMissionReward WebMissionReward(Seed seed, C2S_WebMissionReward req)
        {
            S2C_WebMissionReward res = new S2C_WebMissionReward();
            res.webMissionId = req.webMissionId;
            res.isCompleteCount = true;
            res.isReward = true;
            return res;
        }

        /// <summary>
        /// The level-up package sheet's reward of the level is given once, when the package was
        /// bought and the account reached the level.
        /// </summary>
        [Answer(Protocol.LEVELUP_PACKAGE_REWARD_ACK)]
        static S2C_LevelupPackageReward LevelupPackageReward(Seed seed, C2S_LevelupPackageReward req)
        {
            int bought;
            seed.shopBuyCounts.TryGetValue(req.shopId, out bought);
            if (bought > 0 && req.level <= seed.account.level && !seed.levelupRewardLevels.Contains(req.level))
            {
                foreach (GDS_ClientDefine.GDS_ShopLevelUpPackage row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopLevelUpPackageMgr>().DataList.Values)
                {
                    if (row.ReqTeamLevel == req.level)
                        EconomyAnswers.GiveReward(seed, (int)row.RewardType, row.Reward, GDE_RewardType.Item == row.RewardType ? 1 : row.Reward);
                }
                seed.levelupRewardLevels.Add(req.level);
            }

            S2C_LevelupPackageReward res = new S2C_LevelupPackageReward();
            res.shopId = req.shopId;
            res.level = req.level;
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.SUCCESS_RANK_ACK)]
        static S2C_SuccessRank SuccessRank(Seed seed, C2S_SuccessRank req)
        {
            S2C_SuccessRank res = new S2C_SuccessRank();
            res.scriptId = req.scriptId;
            res.mapType = req.mapType;
            res.diff = req.diff;
            res.heroRanks.AddRange(seed.successHeroRanks);
            res.formations.AddRange(seed.successFormations);
            return res;
        }

        [Answer(Protocol.HERO_COMMUNITY_LIST_ACK)]
        static S2C_HeroCommunity_List HeroCommunityList(Seed seed, C2S_HeroCommunity_List req)
        {
            S2C_HeroCommunity_List res = new S2C_HeroCommunity_List();
            res.comments.AddRange(seed.comments.FindAll(c => c.bundleId == req.heroId));
            return res;
        }

        [Answer(Protocol.HERO_COMMUNITY_HERO_INFO_ACK)]
        static S2C_HeroCommunity_HeroInfo HeroCommunityHeroInfo(Seed seed, C2S_HeroCommunity_HeroInfo req)
        {
            S2C_HeroCommunity_HeroInfo res = new S2C_HeroCommunity_HeroInfo();
            DefHero hero = req.accountUid == seed.account.accountUid ? seed.heroes.Find(h => h.heroId == req.heroId) : null;
            if (hero != null)
            {
                res.hero = new DefHeroDetail();
                res.hero.heroUid = hero.heroUid;
                res.hero.heroId = hero.heroId;
                res.hero.awakeLevel = hero.awakeLevel;
                res.hero.leaderSkill = hero.leaderSkill;
                res.hero.transCount = hero.transCount;
            }
            return res;
        }

        /// <summary>
        /// The comment joins the hero's list under the next community uid, written by the account.
        /// </summary>
        [Answer(Protocol.HERO_COMMUNITY_WRITE_COMMENT_ACK)]
        static S2C_HeroCommunity_WriteComment HeroCommunityWriteComment(Seed seed, C2S_HeroCommunity_WriteComment req)
        {
            DefHeroCommunityComment comment = new DefHeroCommunityComment();
            comment.communityUid = 1;
            foreach (DefHeroCommunityComment held in seed.comments)
                comment.communityUid = Math.Max(comment.communityUid, held.communityUid + 1);
            comment.writerUid = seed.account.accountUid;
            comment.nickname = seed.account.nickname;
            comment.level = seed.account.level;
            comment.comments = req.comments;
            comment.bundleId = req.heroId;
            comment.visibility = req.visibility;
            comment.written = true;
            seed.comments.Add(comment);

            S2C_HeroCommunity_WriteComment res = new S2C_HeroCommunity_WriteComment();
            res.heroUid = req.heroUid;
            res.visibility = req.visibility;
            res.comments = req.comments;
            res.communityComments.AddRange(seed.comments.FindAll(c => c.bundleId == req.heroId));
            return res;
        }

        [Answer(Protocol.HERO_COMMUNITY_REMOVE_COMMENT_ACK)]
        static S2C_HeroCommunity_RemoveComment HeroCommunityRemoveComment(Seed seed, C2S_HeroCommunity_RemoveComment req)
        {
            seed.comments.RemoveAll(c => c.communityUid == req.communityUid && c.writerUid == seed.account.accountUid);
            S2C_HeroCommunity_RemoveComment res = new S2C_HeroCommunity_RemoveComment();
            res.communityUid = req.communityUid;
            return res;
        }

        [Answer(Protocol.HERO_COMMUNITY_CRIME_REPORT_ACK)]
        static S2C_HeroCommunity_CrimeReport HeroCommunityCrimeReport(Seed seed, C2S_HeroCommunity_CrimeReport req)
        {
            S2C_HeroCommunity_CrimeReport res = new S2C_HeroCommunity_CrimeReport();
            res.communityUid = req.communityUid;
            return res;
        }
    }
}
