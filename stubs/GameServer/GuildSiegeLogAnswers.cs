// Stand-in for the game server's guild war logs, kept in the seed: the season's matches of the
// account's guild (the one it attacks in and those it fought before) and the plays fought at the
// towers of a match's defending guild.
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        /// <summary>The season's earlier matches of the account's guild, on either side.</summary>
        public List<DefGWarMatch> gwarMatchLogs { get; set; } = new List<DefGWarMatch>();
    }

    static class GuildSiegeLogAnswers
    {
        /// <summary>
        /// The matches in which the account's guild stands against a guild on the side the log
        /// type names, with those guilds.
        /// </summary>
        [Answer(Protocol.GWAR_MATCH_LOG_LIST_ACK)]
        static S2C_GWarMatchLogList GWarMatchLogList(Seed seed, C2S_GWarMatchLogList req)
        {
            S2C_GWarMatchLogList res = new S2C_GWarMatchLogList();
            res.logType = req.logType;
            bool otherAttacks = req.logType == (int)GWarLogType.ATTACK;
            foreach (DefGWarMatch match in Matches(seed))
            {
                if (seed.guild == null || seed.guild.guildUid != (otherAttacks ? match.dGuildUid : match.guildUid))
                    continue;

                res.matches.Add(match);
                DefGuild other = seed.otherGuilds.Find(g => g.guildUid == (otherAttacks ? match.guildUid : match.dGuildUid));
                if (other != null && !res.guilds.Exists(g => g.guildUid == other.guildUid))
                    res.guilds.Add(GuildWarAnswers.ToGWarGuild(seed, other));
            }
            return res;
        }

        /// <summary>
        /// The plays fought at the towers of the match's defending guild, with the players known.
        /// </summary>
        [Answer(Protocol.GWAR_PLAY_LOG_LIST_ACK)]
        static S2C_GWarPlayLogList GWarPlayLogList(Seed seed, C2S_GWarPlayLogList req)
        {
            S2C_GWarPlayLogList res = new S2C_GWarPlayLogList();
            res.matchUid = req.matchUid;
            DefGWarMatch match = Matches(seed).Find(m => m.matchUid == req.matchUid);
            if (match == null)
                return res;

            List<DefGWarPlayer> towers = GuildWarAnswers.Defenders(seed, match.dGuildUid);
            foreach (DefGWarPlay play in seed.gwarPlays)
            {
                DefGWarPlayer defender = towers.Find(t => t.accountUid == play.dAccountUid);
                if (defender == null)
                    continue;

                res.plays.Add(play);
                AddPlayer(res.players, defender);
                AddPlayer(res.players, Player(seed, play.accountUid));
            }
            return res;
        }

        static List<DefGWarMatch> Matches(Seed seed)
        {
            List<DefGWarMatch> matches = new List<DefGWarMatch>(seed.gwarMatchLogs);
            if (seed.gwarAttack != null)
                matches.Add(seed.gwarAttack);
            return matches;
        }

        // a player of any guild's towers, else a member of the account's guild
        static DefGWarPlayer Player(Seed seed, ulong accountUid)
        {
            foreach (List<DefGWarPlayer> towers in seed.gwarDefenders.Values)
            {
                DefGWarPlayer player = towers.Find(p => p.accountUid == accountUid);
                if (player != null)
                    return player;
            }
            return GuildWarAnswers.ToGWarPlayer(seed.guildMembers.Find(m => m.accountUid == accountUid));
        }

        static void AddPlayer(List<DefGWarPlayer> players, DefGWarPlayer player)
        {
            if (player != null && !players.Exists(p => p.accountUid == player.accountUid))
                players.Add(player);
        }
    }
}
