// Stand-in for the game server's expedition: the seed's map and weather, and the start of an
// expedition on them with its three enemy teams taken in turn from the arena opponents, its continue after a lost
// stage and its give up (the play state the user state carries). No game rules.
namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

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

            S2C_PlayExpeditionGameStart res = new S2C_PlayExpeditionGameStart();
            res.supplyId = req.supplyId;
            res.weatherId = seed.expedition.weatherId;
            res.mapId = seed.expedition.mapId;
            for (int i = 0; i < BattleHandle_Expedition.ENEMY_TEAM_COUNT; ++i)
                res.enemys.Add(seed.pvpPlayers[i % seed.pvpPlayers.Count]);
            return res;
        }

        [Answer(Protocol.PLAY_EXPEDITION_STAGE_CONTINUE_ACK)]
        static S2C_PlayExpeditionStageContinue PlayExpeditionStageContinue(Seed seed, C2S_PlayExpeditionStageContinue req)
        {
            return new S2C_PlayExpeditionStageContinue();
        }

        [Answer(Protocol.PLAY_EXPEDITION_GIVEUP_ACK)]
        static S2C_PlayExpeditionGiveup PlayExpeditionGiveup(Seed seed, C2S_PlayExpeditionGiveup req)
        {
            seed.expedition.playState = (int)BattleState_Expedition.Giveup;
            return new S2C_PlayExpeditionGiveup();
        }
    }
}
