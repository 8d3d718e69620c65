// Stand-in for the game server's expedition: the seed's map and weather, and the start of an
// expedition on them; each battle of it (the start, then each next battle asked after a result) plays three fields
// with their three enemy teams, taken in turn from the arena opponents field by field; a won battle pays its result
// field's stage row (gold, supply, treasure); its continue after a lost stage at its gem cost and its give up (the
// play state the user state carries); a supply's upgrade to its next level for its row's gold and material. No game
// rules.
namespace GameServerStandIn
{
    using System;
    using System.Collections.Generic;
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        /// <summary>The continues taken in the expedition started last.</summary>
        public int expeditionContinues { get; set; }
        /// <summary>The first field (1-based) of the expedition's battle under way or next.</summary>
        public int expeditionField { get; set; } = 1;
    }

    static class ExpeditionAnswers
    {
        [Answer(Protocol.EXPEDITION_INFO_ACK)]
        static S2C_ExpeditionInfo ExpeditionInfo(Seed seed, C2S_ExpeditionInfo req)
        {
            return new S2C_ExpeditionInfo { mapId = seed.expedition.mapId, weatherId = seed.expedition.weatherId };
        }

        [Answer(Protocol.PLAY_EXPEDITION_GAME_START_ACK)]
        static S2C_PlayExpeditionGameStart PlayExpeditionGameStart(Seed seed, C2S_PlayExpeditionGameStart req)
        {
            seed.expedition.playState = (int)BattleState_Expedition.GameStart;
            seed.expeditionContinues = 0;
            seed.expeditionField = 1;

            S2C_PlayExpeditionGameStart res = new S2C_PlayExpeditionGameStart();
            res.supplyId = req.supplyId;
            res.weatherId = seed.expedition.weatherId;
            res.mapId = seed.expedition.mapId;
            AddEnemies(seed, res.enemys);
            return res;
        }

        /// <summary>
        /// The next battle of the expedition under way (or the one under way, asked again): its first field and
        /// its fields' enemy teams.
        /// </summary>
        [Answer(Protocol.PLAY_EXPEDITION_CONTINUE_ACK)]
        static S2C_PlayExpeditionContinue PlayExpeditionContinue(Seed seed, C2S_PlayExpeditionContinue req)
        {
            seed.expedition.playState = (int)BattleState_Expedition.StageStart;

            S2C_PlayExpeditionContinue res = new S2C_PlayExpeditionContinue();
            res.fieldId = seed.expeditionField;
            AddEnemies(seed, res.enemys);
            return res;
        }

        /// <summary>The enemy teams of the battle's fields, one a field from its first field on.</summary>
        static void AddEnemies(Seed seed, List<DefPVPPlayer> enemys)
        {
            for (int i = 0; i < BattleHandle_Expedition.ENEMY_TEAM_COUNT; ++i)
                enemys.Add(seed.pvpPlayers[(seed.expeditionField - 1 + i) % seed.pvpPlayers.Count]);
        }

        /// <summary>
        /// A won battle of the expedition: its last field's stage row pays its gold, supplies and treasure, and the
        /// next battle starts on the field after it; true when that field was the map's last (the expedition is
        /// cleared), otherwise the expedition waits for its next battle.
        /// </summary>
        internal static bool ExpeditionWin(Seed seed)
        {
            List<GDS_ClientDefine.GDS_ExpeditionStage> stages = new List<GDS_ClientDefine.GDS_ExpeditionStage>();
            foreach (GDS_ClientDefine.GDS_ExpeditionStage row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ExpeditionStageMgr>().DataList.Values)
                if (row.MapID == seed.expedition.mapId)
                    stages.Add(row);
            stages.Sort((a, b) => a.StageID.CompareTo(b.StageID));

            int field = Math.Min(seed.expeditionField + BattleHandle_Expedition.ENEMY_TEAM_COUNT - 1, stages.Count);
            seed.expeditionField = field + 1;
            if (0 < field)
            {
                GDS_ClientDefine.GDS_ExpeditionStage stage = stages[field - 1];
                EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Gold, stage.RewardGold);
                EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Supply, stage.RewardSupplyCount);
                if (GDE_RewardType.None != stage.RewardTreasureType)
                    EconomyAnswers.GiveReward(seed, (int)stage.RewardTreasureType, stage.RewardTreasure, stage.RewardTreasure);
            }
            bool clear = field >= stages.Count;
            seed.expedition.playState = (int)(clear ? BattleState_Expedition.Clear : BattleState_Expedition.StageFinish);
            return clear;
        }

        /// <summary>
        /// A continue takes its gems, ExpeditionContinueCost and ExpeditionContinueCostInc more for each
        /// continue taken before in this expedition, and answers with the currencies after it; it is
        /// refused when the gems fall short.
        /// </summary>
        [Answer(Protocol.PLAY_EXPEDITION_STAGE_CONTINUE_ACK)]
        static S2C_PlayExpeditionStageContinue PlayExpeditionStageContinue(Seed seed, C2S_PlayExpeditionStageContinue req)
        {
            if (!BattleAnswers.TakeGems(seed, BattleAnswers.ContinueCost("ExpeditionContinueCost") + BattleAnswers.ContinueCost("ExpeditionContinueCostInc") * seed.expeditionContinues))
                return null;
            seed.expeditionContinues++;

            S2C_PlayExpeditionStageContinue res = new S2C_PlayExpeditionStageContinue();
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        /// <summary>
        /// The supply goes to the sheet's row of its type one level up for its row's UpgradeGold and UpgradeMaterialCount
        /// of UpgradeMaterialID; the seed's supplies hold the new one in place of the old. Refused with no such row.
        /// </summary>
        [Answer(Protocol.EXPEDITION_SUPPLY_UPGRADE_ACK)]
        static S2C_ExpeditionSupplyUpgrade ExpeditionSupplyUpgrade(Seed seed, C2S_ExpeditionSupplyUpgrade req)
        {
            GDS_ClientDefine.GDS_ExpeditionSupply supply = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_ExpeditionSupply>(req.supplyId), next = null;
            foreach (GDS_ClientDefine.GDS_ExpeditionSupply row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ExpeditionSupplyMgr>().DataList.Values)
                if (supply != null && row.SupplyType == supply.SupplyType && row.SupplyLevel == supply.SupplyLevel + 1)
                    next = row;
            if (next == null)
                return null;

            EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Gold, -supply.UpgradeGold);
            EconomyAnswers.AddItem(seed, supply.UpgradeMaterialID, -supply.UpgradeMaterialCount);
            seed.expedition.supplyIds.Remove(supply.ID);
            seed.expedition.supplyIds.Add(next.ID);

            S2C_ExpeditionSupplyUpgrade res = new S2C_ExpeditionSupplyUpgrade();
            res.supplyId = supply.ID;
            res.newSupplyId = next.ID;
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            return res;
        }

        [Answer(Protocol.PLAY_EXPEDITION_GIVEUP_ACK)]
        static S2C_PlayExpeditionGiveup PlayExpeditionGiveup(Seed seed, C2S_PlayExpeditionGiveup req)
        {
            seed.expedition.playState = (int)BattleState_Expedition.Giveup;
            return new S2C_PlayExpeditionGiveup();
        }
    }
}
