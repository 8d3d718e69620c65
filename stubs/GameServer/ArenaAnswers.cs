// Stand-in for the game server's arena results: the finish of an arena battle echoes its result and
// moves the seed's record of that arena. It moves by no rule of its own: the score by the seed's
// step, the grade to the row of the arena's grade sheet whose score range holds the new score; the
// row that held the score before pays its win or lose honor / valor points into the seed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        /// <summary>What an arena win adds to the score and any other result takes from it.</summary>
        public int arenaScoreStep { get; set; }
    }

    static class ArenaAnswers
    {
        /// <summary>
        /// The play takes one of the arena's tickets (the answer carries the tickets after it). One play more; a win counts and adds to the streak, any other result ends the streak. The
        /// answer carries the record after the battle and the score before it, and the points paid
        /// (the client shows them; the balance stays with the seed's currencies).
        /// </summary>
        static S2C_PlayPVPFinish Finish(Seed seed, DefPlayerPVP pvp, int playResult, GDE_RewardType reward, Func<IEnumerable<(int id, int min, int max, int win, int lose)>> grades, Action<DefPlayerTicket> takeTicket)
        {
            S2C_PlayPVPFinish res = new S2C_PlayPVPFinish();
            res.playResult = playResult;
            if (seed.ticket != null)
                takeTicket(seed.ticket);
            res.ticket = seed.ticket;
            if (pvp == null)
                return res;

            bool win = playResult == (int)BattleFinishType.Win;
            pvp.play++;
            pvp.win += win ? 1 : 0;
            pvp.record = win ? pvp.record + 1 : 0;
            res.scoreLast = pvp.score;
            pvp.score = Math.Max(0, pvp.score + (win ? seed.arenaScoreStep : -seed.arenaScoreStep));
            if (GameDataSheetManager.isLoaded)
            {
                var rows = grades().ToList();
                int paid = rows.Where(g => g.min <= res.scoreLast && res.scoreLast <= g.max).Select(g => win ? g.win : g.lose).FirstOrDefault();
                pvp.grade = rows.Where(g => g.min <= pvp.score && pvp.score <= g.max).Select(g => g.id).DefaultIfEmpty(pvp.grade).First();
                if (paid > 0)
                {
                    res.rewards.Add(new DefReward { type = (int)reward, value = paid, createType = (int)RewardCreateType.Default });
                    EconomyAnswers.AddCurrency(seed, (int)Enum.Parse<GDE_PriceType>(reward.ToString()), paid);
                }
            }

            res.season = (int)pvp.seasonCurrent;
            res.rank = ModeAnswers.AccountRank(seed, pvp);
            res.grade = pvp.grade;
            res.score = pvp.score;
            res.rankLast = pvp.rankLast;
            res.record = pvp.record;
            return res;
        }

        [Answer(Protocol.PLAY_PVP_FINISH_ACK)]
        static S2C_PlayPVPFinish PlayPVPFinish(Seed seed, C2S_PlayPVPFinish req)
        {
            ModeAnswers.EndMatch(seed, GDE_MapType.Arena, req.playResult);
            return Finish(seed, seed.pvp, req.playResult, GDE_RewardType.HonorPoint, () => GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ArenaGradeMgr>().DataList.Values.Select(g => (g.ID, g.MinArenaPoint, g.MaxArenaPoint, g.WinHonorPoint, g.LoseHonorPoint)), t => t.arena = Math.Max(0, t.arena - 1));
        }

        [Answer(Protocol.PLAY_PVM_FINISH_ACK)]
        static S2C_PlayPVMFinish PlayPVMFinish(Seed seed, C2S_PlayPVMFinish req)
        {
            ModeAnswers.EndMatch(seed, GDE_MapType.ArenaMinor, req.playResult);
            S2C_PlayPVPFinish res = Finish(seed, seed.pvm, req.playResult, GDE_RewardType.HonorPoint, () => GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ArenaMinorGradeMgr>().DataList.Values.Select(g => (g.ID, g.MinArenaPoint, g.MaxArenaPoint, g.WinHonorPoint, g.LoseHonorPoint)), t => t.arenaMinor = Math.Max(0, t.arenaMinor - 1));
            return new S2C_PlayPVMFinish { season = res.season, grade = res.grade, rank = res.rank, rankRate = res.rankRate, score = res.score, rankLast = res.rankLast,
                scoreLast = res.scoreLast, record = res.record, playResult = res.playResult, rewards = res.rewards, ticket = res.ticket };
        }

        [Answer(Protocol.PLAY_TEAMPVP_FINISH_ACK)]
        static S2C_PlayTeamPVPFinish PlayTeamPVPFinish(Seed seed, C2S_PlayTeamPVPFinish req)
        {
            S2C_PlayPVPFinish res = Finish(seed, seed.teamPvp, req.playResult, GDE_RewardType.ValorPoint, () => GameDataSheetManager.GetReader<GDS_ClientReader.GDS_TeamArenaGradeMgr>().DataList.Values.Select(g => (g.ID, g.MinArenaPoint, g.MaxArenaPoint, g.WinValorPoint, g.LoseValorPoint)), t => t.teamArena = Math.Max(0, t.teamArena - 1));
            return new S2C_PlayTeamPVPFinish { season = res.season, grade = res.grade, rank = res.rank, rankRate = res.rankRate, score = res.score, rankLast = res.rankLast,
                scoreLast = res.scoreLast, record = res.record, playResult = res.playResult, rewards = res.rewards, ticket = res.ticket };
        }

        [Answer(Protocol.PLAY_PVW_FINISH_ACK)]
        static S2C_PlayPVWFinish PlayPVWFinish(Seed seed, C2S_PlayPVWFinish req)
        {
            S2C_PlayPVPFinish res = Finish(seed, seed.worldPvp, req.playResult, GDE_RewardType.ValorPoint, () => GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ArenaWorldGradeMgr>().DataList.Values.Select(g => (g.ID, g.MinArenaPoint, g.MaxArenaPoint, g.WinValorPoint, g.LoseValorPoint)), t => t.worldTeamArena = Math.Max(0, t.worldTeamArena - 1));
            return new S2C_PlayPVWFinish { season = res.season, grade = res.grade, rank = res.rank, rankRate = res.rankRate, score = res.score, rankLast = res.rankLast,
                scoreLast = res.scoreLast, record = res.record, playResult = res.playResult, rewards = res.rewards, ticket = res.ticket };
        }
    }
}
