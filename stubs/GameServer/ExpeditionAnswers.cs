// Stand-in for the game server's expedition: the seed's map and weather, and the start of an
// expedition on them with its three enemy teams taken in turn from the arena opponents, its continue after a lost stage at its gem cost
// and its give up (the play state the user state carries). No game rules.
namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        /// <summary>The continues taken in the expedition started last.</summary>
        public int expeditionContinues { get; set; }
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

            S2C_PlayExpeditionGameStart res = new S2C_PlayExpeditionGameStart();
            res.supplyId = req.supplyId;
            res.weatherId = seed.expedition.weatherId;
            res.mapId = seed.expedition.mapId;
            for (int i = 0; i < BattleHandle_Expedition.ENEMY_TEAM_COUNT; ++i)
                res.enemys.Add(seed.pvpPlayers[i % seed.pvpPlayers.Count]);
            return res;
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

        [Answer(Protocol.PLAY_EXPEDITION_GIVEUP_ACK)]
        static S2C_PlayExpeditionGiveup PlayExpeditionGiveup(Seed seed, C2S_PlayExpeditionGiveup req)
        {
            seed.expedition.playState = (int)BattleState_Expedition.Giveup;
            return new S2C_PlayExpeditionGiveup();
        }
    }
}
