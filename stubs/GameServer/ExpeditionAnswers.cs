// Stand-in for the game server's expedition: the seed's map and weather, and the start of an
// expedition on them with its three enemy teams taken in turn from the arena opponents. No game rules.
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
    }
}
