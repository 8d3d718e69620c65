// Stand-in for the game server's battle handling: start, continue and finish of a map.
using System;
using System.Linq;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    static class BattleAnswers
    {
        static readonly Random _random = new Random();

        /// <summary>
        /// The start of a map takes its entry stamina (when the client's data sheets are loaded in
        /// this process) and answers with the map. It is refused for an arena map with no opponent
        /// picked (match info asked since the user state) and for an endless tower map with no tower ticket.
        /// The entry counts here, once however often its battle finishes (a lost one continued finishes twice):
        /// an endless tower map takes one tower ticket, and a hero dungeon map raises the count of the seed's
        /// first dungeon of its hero dungeon row's groups (the request names no friend).
        /// </summary>
        [Answer(Protocol.PLAY_GAME_START_ACK)]
        static S2C_PlayGameStart PlayGameStart(Seed seed, C2S_PlayGameStart req)
        {
            GDS_ClientDefine.GDS_Map map = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Map>(req.mapId);
            if (map != null && ((map.MapType == GDE_MapType.Arena || map.MapType == GDE_MapType.ArenaMinor) && !seed.arenaMatches.ContainsKey((int)map.MapType)
                || map.MapType == GDE_MapType.EndlessTower && (seed.ticket == null || seed.ticket.endlessTower <= 0)))
                return null;
            if (map != null && seed.account != null)
                seed.account.stamina = Math.Max(0, seed.account.stamina - map.EnterStamina);
            if (map != null && map.MapType == GDE_MapType.EndlessTower)
                --seed.ticket.endlessTower;
            GDS_ClientDefine.GDS_HeroDungeon dungeon = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_HeroDungeonMgr>().DataList.Values.FirstOrDefault(d => d.Map1 == req.mapId);
            DefHeroDungeon played = dungeon != null ? seed.heroDungeons.Find(d => d.discoveryGroupId == dungeon.DiscoveryGroup && d.difficultyGroupId == dungeon.DifficultyGroup) : null;
            if (played != null)
                ++played.clearCount;

            S2C_PlayGameStart res = new S2C_PlayGameStart();
            res.mapId = req.mapId;
            res.stamina = seed.account != null ? seed.account.stamina : 0;
            return res;
        }

        /// <summary>
        /// A continue takes its gems, the continue cost the shop constants name for the map's type
        /// (ScenarioContinue for scenario and daily maps, SpecialDungeonContinue for the dungeons), and
        /// answers with the currencies after it; it is refused when the gems fall short.
        /// </summary>
        [Answer(Protocol.PLAY_GAME_CONTINUE_ACK)]
        static S2C_PlayGameContinue PlayGameContinue(Seed seed, C2S_PlayGameContinue req)
        {
            GDS_ClientDefine.GDS_Map map = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Map>(req.mapId);
            string cost = null;
            if (map != null)
                switch (map.MapType)
                {
                case GDE_MapType.Scenario:
                case GDE_MapType.Daily:
                    cost = "ScenarioContinue";
                    break;
                case GDE_MapType.DungeonBoss:
                case GDE_MapType.SpecialDungeon:
                case GDE_MapType.HeroDungeon:
                case GDE_MapType.Event_HeroDungeon:
                case GDE_MapType.AncientGodRaid:
                    cost = "SpecialDungeonContinue";
                    break;
                }
            if (cost != null && !TakeGems(seed, ContinueCost(cost)))
                return null;

            S2C_PlayGameContinue res = new S2C_PlayGameContinue();
            res.mapId = req.mapId;
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        /// <summary>
        /// The cost of the shop constants' row of the key.
        /// </summary>
        internal static int ContinueCost(string key)
        {
            return (int)GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Constance_ShopMgr>().DataList[key].Cost;
        }

        /// <summary>
        /// Takes the gems from the seed's currencies; false (nothing taken) when they fall short.
        /// </summary>
        internal static bool TakeGems(Seed seed, int price)
        {
            DefCurrency gems = seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gem);
            if (price > (gems != null ? gems.value : 0))
                return false;
            if (price > 0)
                gems.value -= price;
            return true;
        }

        /// <summary>
        /// The finish echoes the result. A won scenario map is the last and a cleared map, a won daily
        /// dungeon map a cleared map (its next difficulty opens by it); a won map
        /// pays its gold (RewardGold plus an extra between RewardMinExtraGold and RewardMaxExtraGold)
        /// and its team exp (RewardExp) into the seed. A won expedition map is a won battle of the expedition
        /// (ExpeditionAnswers.ExpeditionWin: its result field's stage row pays); the map pays only when it clears the
        /// expedition: the seed's expedition play state (the user state carries it) becomes Clear. A won
        /// endless tower map (a floor's map of a difficulty) is that difficulty's cleared floor, if higher (its rank
        /// row written after the level-up below).
        /// A guild raid map, won or not, takes its damage off the raid boss (GuildAnswers); a guild siege
        /// map is a play of the attack match (GuildWarAnswers). A scenario
        /// map's first win pays its first clear reward; exp that reaches a team level's row (TeamExp) raises
        /// the account to it with its level-up stamina. The answer carries the currencies, the account and the tickets after it.
        /// </summary>
        [Answer(Protocol.PLAY_GAME_FINISH_ACK)]
        static S2C_PlayGameFinish PlayGameFinish(Seed seed, C2S_PlayGameFinish req)
        {
            S2C_PlayGameFinish res = new S2C_PlayGameFinish();
            res.mapId = req.mapId;
            res.playResult = req.playResult;
            bool expeditionGoesOn = req.mapId == seed.expedition.mapId && req.playResult == (int)BattleFinishType.Win && !ExpeditionAnswers.ExpeditionWin(seed);

            GDS_ClientDefine.GDS_Map map = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Map>(req.mapId);
            if (map != null && map.MapType == GDE_MapType.GuildRaid)
                GuildAnswers.GuildRaidFinish(seed, req);
            if (map != null && map.MapType == GDE_MapType.GuildSiege)
                GuildWarAnswers.GuildSiegeFinish(seed, req);
            if (map != null && req.playResult == (int)BattleFinishType.Win && !expeditionGoesOn)
            {
                if (map.MapType == GDE_MapType.Scenario)
                {
                    seed.lastMapId = req.mapId;
                    if (!seed.clearMapIds.Contains(req.mapId))
                    {
                        seed.clearMapIds.Add(req.mapId);
                        if (map.FirstClearRewardCount > 0)
                            EconomyAnswers.GiveReward(seed, (int)map.FirstClearRewardType, map.FirstClearRewardID, map.FirstClearRewardCount);
                    }
                }
                if (map.MapType == GDE_MapType.Daily && !seed.clearMapIds.Contains(req.mapId))
                    seed.clearMapIds.Add(req.mapId);
                int extra = map.RewardMaxExtraGold > map.RewardMinExtraGold ? _random.Next(map.RewardMinExtraGold, map.RewardMaxExtraGold + 1) : map.RewardMinExtraGold;
                int gold = map.RewardGold + extra;
                if (gold > 0)
                {
                    res.rewards.Add(new DefReward { type = (int)GDE_RewardType.Gold, value = gold, createType = (int)RewardCreateType.Default });
                    EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Gold, gold);
                }
                if (map.RewardExp > 0)
                {
                    res.rewards.Add(new DefReward { type = (int)GDE_RewardType.TeamExp, value = map.RewardExp, createType = (int)RewardCreateType.Default });
                    if (seed.account != null)
                        seed.account.exp += map.RewardExp;
                }
            }
            if (seed.account != null)
                foreach (GDS_ClientDefine.GDS_TeamExp row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_TeamExpMgr>().DataList.Values)
                    if (row.Exp <= seed.account.exp && seed.account.level < row.TeamLevel)
                    {
                        seed.account.level = row.TeamLevel;
                        seed.account.stamina += row.LevelUpStamina;
                    }
            if (map != null && map.MapType == GDE_MapType.EndlessTower && req.playResult == (int)BattleFinishType.Win && seed.endlessTower != null)
                foreach (GDS_ClientDefine.GDS_EndlessTower floor in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_EndlessTowerMgr>().DataList.Values)
                {
                    int diff = Array.IndexOf(new[] { floor.NormalMapID, floor.HardMapID, floor.HellMapID }, req.mapId);
                    if (0 <= diff && diff < seed.endlessTower.clearFloors.Count && seed.endlessTower.clearFloors[diff] < floor.ID)
                    {
                        seed.endlessTower.clearFloors[diff] = floor.ID;
                        ManagerAnswers.EndlessTowerClear(seed, (int)GDE_DifficultyType.Normal + diff, floor.ID);
                    }
                }
            res.ticket = seed.ticket;
            res.currencies.AddRange(seed.currencies);
            res.account = seed.account;
            return res;
        }
    }
}
