// Stand-in for the game server's world team arena ranking: the player's own record in it, answered
// from the seed. No game rules.
namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    static class WorldArenaAnswers
    {
        [Answer(Protocol.PVW_RANKING_INFO_ACK)]
        static S2C_PVWRankingInfo PVWRankingInfo(Seed seed, C2S_PVWRankingInfo req)
        {
            S2C_PVWRankingInfo res = new S2C_PVWRankingInfo();
            if (seed.worldPvp != null)
            {
                res.rank = ModeAnswers.AccountRank(seed, seed.worldPvp);
                res.score = seed.worldPvp.score;
                res.grade = seed.worldPvp.grade;
                res.seasonLast = seed.worldPvp.seasonLast;
                res.gradeLast = seed.worldPvp.gradeLast;
                res.rankLast = seed.worldPvp.rankLast;
            }
            return res;
        }
    }
}
