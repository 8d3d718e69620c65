// Stand-in for the game server's guild war matching, attack and defense entries, battle info and
// tower logs, kept in the seed. No game rules beyond what the requests name: any other guild may be
// matched and every member of the account's guild has a defense team.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        /// <summary>The defenders of each guild in their towers (slot from 1), by guild uid.</summary>
        public Dictionary<ulong, List<DefGWarPlayer>> gwarDefenders { get; set; } = new Dictionary<ulong, List<DefGWarPlayer>>();
        /// <summary>The plays fought at the towers.</summary>
        public List<DefGWarPlay> gwarPlays { get; set; } = new List<DefGWarPlay>();
        /// <summary>The match the account's guild attacks in, and the members it sent; null while none.</summary>
        public DefGWarMatch gwarAttack { get; set; }
        public List<ulong> gwarAttackers { get; set; } = new List<ulong>();
    }

    static class GuildWarAnswers
    {
        [Answer(Protocol.GWAR_MATCHING_LIST_ACK)]
        static S2C_GWarMatchingList GWarMatchingList(Seed seed, C2S_GWarMatchingList req)
        {
            S2C_GWarMatchingList res = new S2C_GWarMatchingList();
            foreach (DefGuild guild in seed.otherGuilds)
                res.guilds.Add(ToGWarGuild(seed, guild));
            return res;
        }

        [Answer(Protocol.GWAR_BEFORE_MATCH_TOWER_LOG_ACK)]
        static S2C_GWarBeforeMatchTowerLog GWarBeforeMatchTowerLog(Seed seed, C2S_GWarBeforeMatchTowerLog req)
        {
            S2C_GWarBeforeMatchTowerLog res = new S2C_GWarBeforeMatchTowerLog();
            DefGuild guild = seed.otherGuilds.Find(g => g.guildUid == req.guildUid);
            if (guild != null)
            {
                res.guild = ToGWarGuild(seed, guild);
                res.players.AddRange(Defenders(seed, guild.guildUid));
            }
            return res;
        }

        [Answer(Protocol.GWAR_BEFORE_MATCH_PLAYER_LIST_ACK)]
        static S2C_GWarBeforeMatchPlayerList GWarBeforeMatchPlayerList(Seed seed, C2S_GWarBeforeMatchPlayerList req)
        {
            S2C_GWarBeforeMatchPlayerList res = new S2C_GWarBeforeMatchPlayerList();
            res.guildUid = req.guildUid;
            res.members.AddRange(seed.guildMembers);
            return res;
        }

        /// <summary>
        /// The guild named becomes the one the account's guild attacks, with the members sent.
        /// </summary>
        [Answer(Protocol.GWAR_ENTRY_ATTACK_ACK)]
        static S2C_GWarEntryAttack GWarEntryAttack(Seed seed, C2S_GWarEntryAttack req)
        {
            S2C_GWarEntryAttack res = new S2C_GWarEntryAttack();
            res.season = seed.gwarSeason;
            DefGuild target = seed.otherGuilds.Find(g => g.guildUid == req.guildUid);
            if (seed.guild == null || target == null || req.accountUids.Count == 0)
            {
                res.attack = seed.gwarAttack;
                return res;
            }

            DefGWarMatch match = new DefGWarMatch();
            match.matchUid = (seed.gwarAttack != null ? seed.gwarAttack.matchUid : 0) + 1;
            match.guildUid = seed.guild.guildUid;
            match.dGuildUid = target.guildUid;
            match.season = seed.gwarSeason.season;
            match.round = seed.gwarSeason.round + 1;
            match.startTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            match.endTime = match.startTime + seed.gwarSeason.maxRoundTime;
            match.entry = req.accountUids.Count;
            match.dEntry = Defenders(seed, target.guildUid).Count;
            seed.gwarAttack = match;
            seed.gwarAttackers = new List<ulong>(req.accountUids);
            seed.gwarSeason.round = match.round;

            res.attack = match;
            res.guilds.Add(ToGWarGuild(seed, seed.guild));
            res.guilds.Add(ToGWarGuild(seed, target));
            return res;
        }

        /// <summary>
        /// The attack match with its attackers and the defenders of the attacked guild, each with
        /// the plays recorded between them summed up.
        /// </summary>
        [Answer(Protocol.GWAR_BATTLE_INFO_ACK)]
        static S2C_GWarBattleInfo GWarBattleInfo(Seed seed, C2S_GWarBattleInfo req)
        {
            S2C_GWarBattleInfo res = new S2C_GWarBattleInfo();
            res.matchUid = req.matchUid;
            if (seed.gwarAttack == null || seed.gwarAttack.matchUid != req.matchUid)
                return res;

            res.match = seed.gwarAttack;
            List<DefGWarPlayer> towers = Defenders(seed, seed.gwarAttack.dGuildUid);
            int damage = 0;
            foreach (ulong uid in seed.gwarAttackers)
            {
                DefGuildMember member = seed.guildMembers.Find(m => m.accountUid == uid);
                if (member == null)
                    continue;

                res.attackPlayers.Add(ToGWarPlayer(member));
                DefGWarAttack attack = new DefGWarAttack { accountUid = uid };
                foreach (DefGWarPlay play in seed.gwarPlays.FindAll(p => p.accountUid == uid && towers.Exists(t => t.accountUid == p.dAccountUid)))
                {
                    attack.play += 1;
                    attack.damage += play.damage;
                    attack.score += play.score;
                    attack.win += play.playResult == 1 ? 1 : 0;
                }
                damage += attack.damage;
                res.attacks.Add(attack);
            }
            foreach (DefGWarPlayer tower in towers)
            {
                res.defensePlayers.Add(tower);
                DefGWarDefense defense = new DefGWarDefense { accountUid = tower.accountUid };
                foreach (DefGWarPlay play in seed.gwarPlays.FindAll(p => p.dAccountUid == tower.accountUid && seed.gwarAttackers.Contains(p.accountUid)))
                {
                    defense.play += 1;
                    defense.damage += play.damage;
                    defense.score += play.dScore;
                    defense.win += play.playResult == 1 ? 0 : 1;
                }
                res.defenses.Add(defense);
            }
            seed.gwarAttack.damage = damage;
            return res;
        }

        /// <summary>
        /// The finish of a guild siege battle (BattleAnswers) in the attack match the account was sent
        /// to: a play against the tower whose defense team the battle's enemy heroes are, with the
        /// account's heroes' total attack damage, the fallen heroes the client counted on each side
        /// and the conquer points of the attacking guild's grade row (GuildWarGrade: a win's or a
        /// loss's). The match adds the play, the points raise the guild's season score and the
        /// account's siege points, and the guild's log takes a row of it.
        /// </summary>
        internal static void GuildSiegeFinish(Seed seed, C2S_PlayGameFinish req)
        {
            DefGWarMatch match = seed.gwarAttack;
            if (match == null || !seed.gwarAttackers.Contains(seed.account.accountUid))
                return;

            List<ulong> enemies = req.battleStats.FindAll(stat => !stat.isAccount).ConvertAll(stat => stat.heroUid);
            DefGWarPlayer tower = Defenders(seed, match.dGuildUid).Find(t => seed.pvpPlayers.Exists(p => p.accountUid == t.accountUid && p.heros.Exists(h => enemies.Contains(h.heroUid))));
            if (tower == null)
                return;

            bool win = req.playResult == (int)BattleFinishType.Win;
            GDS_ClientDefine.GDS_GuildWarGrade grade = EconomyAnswers.FindRow<GDS_ClientDefine.GDS_GuildWarGrade>(seed.guild != null ? seed.guild.guildwarGrade : 0);
            DefGWarPlay play = new DefGWarPlay { accountUid = seed.account.accountUid, dAccountUid = tower.accountUid, playResult = req.playResult, logDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
            foreach (DefBattleStatActor stat in req.battleStats)
            {
                if (stat.isAccount)
                {
                    play.heroCount += 1;
                    play.damage += stat.totalAttackDamage;
                }
                else
                    play.dHeroCount += 1;
            }
            play.kill = req.kill;
            play.dKill = req.dKill;
            play.score = grade == null ? 0 : win ? grade.WinConquerPoint : grade.LoseConquerPoint;
            seed.gwarPlays.Add(play);

            match.play += 1;
            match.win += win ? 1 : 0;
            match.score += play.score;
            match.damage += play.damage;
            seed.guild.guildwarScore += play.score;
            seed.gwarRanks.FindAll(g => g.guildUid == seed.guild.guildUid).ForEach(g => g.gwarScore += play.score);
            DefGuildMember me = seed.guildMembers.Find(m => m.accountUid == play.accountUid);
            if (me != null)
            {
                me.gwarPoint += play.score;
                DefGuild target = seed.otherGuilds.Find(g => g.guildUid == match.dGuildUid);
                GuildAnswers.Log(seed, me, (int)(win ? GuildWarType.Win : GuildWarType.Lose), target != null ? target.guildName : "");
            }
        }

        [Answer(Protocol.GWAR_HAS_DEFENSE_TEAM_MEMBER_LIST_ACK)]
        static S2C_GWarHasDefenseTeamMemberList GWarHasDefenseTeamMemberList(Seed seed, C2S_GWarHasDefenseTeamMemberList req)
        {
            S2C_GWarHasDefenseTeamMemberList res = new S2C_GWarHasDefenseTeamMemberList();
            foreach (DefGuildMember member in seed.guildMembers)
                res.accountUids.Add(member.accountUid);
            return res;
        }

        /// <summary>
        /// The members sent take the guild's towers in the order sent.
        /// </summary>
        [Answer(Protocol.GWAR_ENTRY_DEFENSE_ACK)]
        static S2C_GWarEntryDefense GWarEntryDefense(Seed seed, C2S_GWarEntryDefense req)
        {
            S2C_GWarEntryDefense res = new S2C_GWarEntryDefense();
            if (seed.guild == null)
                return res;

            List<DefGWarPlayer> towers = new List<DefGWarPlayer>();
            foreach (ulong uid in req.accountUids)
            {
                DefGuildMember member = seed.guildMembers.Find(m => m.accountUid == uid);
                if (member == null)
                    continue;

                DefGWarPlayer player = ToGWarPlayer(member);
                player.slot = towers.Count + 1;
                towers.Add(player);
                res.accountUids.Add(uid);
            }
            seed.gwarDefenders[seed.guild.guildUid] = towers;
            seed.gwarSeason.entry = towers.Count;
            res.entry = towers.Count;
            return res;
        }

        /// <summary>
        /// The defender of a tower, the team it defends with (the account's heroes, or the team
        /// the seed's players show in the arena), and the plays fought against it.
        /// </summary>
        [Answer(Protocol.GWAR_TOWER_LOG_ACK)]
        static S2C_GWarTowerLog GWarTowerLog(Seed seed, C2S_GWarTowerLog req)
        {
            S2C_GWarTowerLog res = new S2C_GWarTowerLog();
            res.matchUid = req.matchUid;
            foreach (List<DefGWarPlayer> towers in seed.gwarDefenders.Values)
                res.player = res.player ?? towers.Find(p => p.accountUid == req.accountUid);
            if (res.player == null)
                return res;

            res.defense = seed.pvpPlayers.Find(p => p.accountUid == req.accountUid);
            if (res.defense == null)
            {
                res.defense = new DefPVPPlayer();
                res.defense.accountUid = res.player.accountUid;
                if (req.accountUid == seed.account.accountUid)
                {
                    foreach (DefHero hero in seed.heroes)
                        res.defense.heros.Add(new DefHeroDetail { heroUid = hero.heroUid, heroId = hero.heroId, awakeLevel = hero.awakeLevel, leaderSkill = hero.leaderSkill, transCount = hero.transCount });
                }
            }

            foreach (DefGWarPlay play in seed.gwarPlays)
            {
                if (play.dAccountUid != req.accountUid)
                    continue;

                res.plays.Add(play);
                DefGuildMember attacker = seed.guildMembers.Find(m => m.accountUid == play.accountUid);
                if (attacker != null && !res.players.Exists(p => p.accountUid == attacker.accountUid))
                    res.players.Add(ToGWarPlayer(attacker));
            }
            return res;
        }

        /// <summary>
        /// A member of the account's guild as a guild war player; null for none.
        /// </summary>
        internal static DefGWarPlayer ToGWarPlayer(DefGuildMember member)
        {
            return member == null ? null : new DefGWarPlayer { accountUid = member.accountUid, nickname = member.nickname, level = member.level, heroId = member.heroId, arenaGrade = member.arenaGrade, arenaScore = member.arenaScore };
        }

        internal static List<DefGWarPlayer> Defenders(Seed seed, ulong guildUid)
        {
            List<DefGWarPlayer> towers;
            return seed.gwarDefenders.TryGetValue(guildUid, out towers) ? towers : new List<DefGWarPlayer>();
        }

        internal static DefGWarGuild ToGWarGuild(Seed seed, DefGuild guild)
        {
            DefGWarGuild res = new DefGWarGuild();
            res.guildUid = guild.guildUid;
            res.guildName = guild.guildName;
            res.markType = guild.markType;
            res.markColor = guild.markColor;
            res.markbType = guild.markbType;
            res.markbColor = guild.markbColor;
            res.gwarGrade = guild.guildwarGrade;
            res.gwarScore = guild.guildwarScore;
            res.gwarEntry = Defenders(seed, guild.guildUid).Count;
            return res;
        }
    }
}
