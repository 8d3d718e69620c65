// Stand-in for the game server's guild directory: the other guilds the account may find and join,
// and the answers to searching, naming, creating and joining a guild; the join requests and posts
// of the account's guild; the guild raid's and guild war's state as the seed holds it. No guild
// rules beyond the guild's own join setting: a free guild takes the account at once, an applying
// one holds the request, a closed one refuses.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        /// <summary>Guilds other than the account's own.</summary>
        public List<DefGuild> otherGuilds { get; set; } = new List<DefGuild>();
        /// <summary>The members of the other guilds, by guild uid; a login time below 0 is that many seconds before it is first answered.</summary>
        public Dictionary<ulong, List<DefGuildMember>> otherGuildMembers { get; set; } = new Dictionary<ulong, List<DefGuildMember>>();
        public S2C_GuildRaidInfo guildRaidInfo { get; set; } = new S2C_GuildRaidInfo();
        public List<DefGRaidMemberRankInfo> guildRaidMemberRanks { get; set; } = new List<DefGRaidMemberRankInfo>();
        public DefGWarSeason gwarSeason { get; set; } = new DefGWarSeason();
        public List<DefGWarGuild> gwarRanks { get; set; } = new List<DefGWarGuild>();
        public List<DefGWarGuild> gwarLastRanks { get; set; } = new List<DefGWarGuild>();
        /// <summary>Players asking to join the account's guild.</summary>
        public List<DefGuildMember> guildJoinRequests { get; set; } = new List<DefGuildMember>();
        /// <summary>The other guild the account's join request waits on, 0 for none.</summary>
        public ulong joinRequestGuildUid { get; set; }
        /// <summary>The guilds' logs (GuildLogTypeCL.System) and message boards (Post), by guild uid.</summary>
        public Dictionary<ulong, List<DefGuildLog>> guildLogs { get; set; } = new Dictionary<ulong, List<DefGuildLog>>();
    }

    static class GuildAnswers
    {
        const int LogPageLength = 10;

        [Answer(Protocol.GUILD_RECOMMAND_LIST_ACK)]
        static S2C_GuildRecommandList GuildRecommandList(Seed seed, C2S_GuildRecommandList req)
        {
            S2C_GuildRecommandList res = new S2C_GuildRecommandList();
            foreach (DefGuild guild in seed.otherGuilds)
            {
                DefGuildRecommand item = new DefGuildRecommand();
                item.guildUid = guild.guildUid;
                item.guildName = guild.guildName;
                item.intro = guild.intro;
                item.joinType = guild.joinType;
                item.markbType = guild.markbType;
                item.markbColor = guild.markbColor;
                item.markType = guild.markType;
                item.markColor = guild.markColor;
                item.memberCount = guild.memberCount;
                item.memberLimit = guild.memberLimit;
                DefGuildMember master = MembersOf(seed, guild.guildUid).Find(m => m.guildGrade == (int)GDE_GuildMemberType.GuildMaster);
                if (master != null)
                {
                    item.masterAccountUid = master.accountUid;
                    item.masterNickname = master.nickname;
                    item.masterLevel = master.level;
                }
                res.guilds.Add(item);
            }
            return res;
        }

        [Answer(Protocol.GUILD_SEARCH_ACK)]
        static S2C_GuildSearch GuildSearch(Seed seed, C2S_GuildSearch req)
        {
            S2C_GuildSearch res = new S2C_GuildSearch();
            if (seed.guild != null && seed.guild.guildName == req.guildName)
            {
                res.guild = seed.guild;
                res.members.AddRange(seed.guildMembers);
            }
            else
            {
                res.guild = seed.otherGuilds.Find(g => g.guildName == req.guildName);
                if (res.guild != null)
                    res.members.AddRange(MembersOf(seed, res.guild.guildUid));
            }
            return res;
        }

        [Answer(Protocol.GUILD_CHECK_NAME_ACK)]
        static S2C_GuildCheckName GuildCheckName(Seed seed, C2S_GuildCheckName req)
        {
            S2C_GuildCheckName res = new S2C_GuildCheckName();
            res.isUsable = !string.IsNullOrWhiteSpace(req.guildName)
                && (seed.guild == null || seed.guild.guildName != req.guildName)
                && !seed.otherGuilds.Exists(g => g.guildName == req.guildName);
            return res;
        }

        /// <summary>
        /// The new guild becomes the account's, with the account as its master.
        /// </summary>
        [Answer(Protocol.GUILD_CREATE_ACK)]
        static S2C_GuildCreate GuildCreate(Seed seed, C2S_GuildCreate req)
        {
            DefGuild guild = new DefGuild();
            guild.guildUid = NextGuildUid(seed);
            guild.guildName = req.guildName;
            guild.intro = req.intro;
            guild.joinType = req.joinType;
            guild.markType = req.markType;
            guild.markColor = req.markColor;
            guild.markbType = req.markbType;
            guild.memberLimit = 30;
            SetAccountGuild(seed, guild, (int)GDE_GuildMemberType.GuildMaster);

            S2C_GuildCreate res = new S2C_GuildCreate();
            res.guild = seed.guild;
            res.members.AddRange(seed.guildMembers);
            return res;
        }

        [Answer(Protocol.GUILD_JOIN_ACK)]
        static S2C_GuildJoin GuildJoin(Seed seed, C2S_GuildJoin req)
        {
            S2C_GuildJoin res = new S2C_GuildJoin();
            res.guildUid = req.guildUid;
            res.state = (int)GuildJoinAcceptState.Cancel;

            DefGuild guild = seed.otherGuilds.Find(g => g.guildUid == req.guildUid);
            if (guild == null)
                return res;

            switch ((GuildJoinType)guild.joinType)
            {
                case GuildJoinType.FreeJoin:
                    seed.otherGuilds.Remove(guild);
                    SetAccountGuild(seed, guild, (int)GDE_GuildMemberType.Member);
                    Log(seed, seed.guildMembers[seed.guildMembers.Count - 1], (int)Helper_Guild.GuildMemberLogType.Join, seed.account.nickname);
                    res.state = (int)GuildJoinAcceptState.Accepted;
                    break;
                case GuildJoinType.ApplyJoin:
                    seed.joinRequestGuildUid = guild.guildUid;
                    res.state = (int)GuildJoinAcceptState.Request;
                    break;
            }
            return res;
        }

        [Answer(Protocol.GUILD_JOIN_REQUEST_LIST_ACK)]
        static S2C_GuildJoinRequestList GuildJoinRequestList(Seed seed, C2S_GuildJoinRequestList req)
        {
            S2C_GuildJoinRequestList res = new S2C_GuildJoinRequestList();
            res.members.AddRange(seed.guildJoinRequests);
            return res;
        }

        /// <summary>
        /// Answered requests leave the list; accepted ones join the guild.
        /// </summary>
        [Answer(Protocol.GUILD_JOIN_ACCEPT_ACK)]
        static S2C_GuildJoinAccept GuildJoinAccept(Seed seed, C2S_GuildJoinAccept req)
        {
            S2C_GuildJoinAccept res = new S2C_GuildJoinAccept();
            foreach (ulong uid in req.accountUids)
            {
                DefGuildMember member = seed.guildJoinRequests.Find(m => m.accountUid == uid);
                if (member == null)
                    continue;

                if (req.isAccept && seed.guild != null)
                {
                    member.guildGrade = (int)GDE_GuildMemberType.Member;
                    seed.guildMembers.Add(member);
                    seed.guild.memberCount += 1;
                    res.members.Add(member);
                    Log(seed, member, (int)Helper_Guild.GuildMemberLogType.Join, member.nickname);
                }
                seed.guildJoinRequests.Remove(member);
                res.accountUids.Add(uid);
            }
            return res;
        }

        /// <summary>
        /// A page of the newest entries older than the one named.
        /// </summary>
        [Answer(Protocol.GUILD_LOG_LIST_ACK)]
        static S2C_GuildLogList GuildLogList(Seed seed, C2S_GuildLogList req)
        {
            S2C_GuildLogList res = new S2C_GuildLogList();
            res.logType = req.logType;
            List<DefGuildLog> logs = LogOf(seed).FindAll(l => l.logType == req.logType);
            logs.RemoveAll(l => req.lastLogUid != 0 && l.logUid >= req.lastLogUid);
            logs.Sort((a, b) => b.logUid.CompareTo(a.logUid));
            res.logs.AddRange(logs.GetRange(0, Math.Min(LogPageLength, logs.Count)));
            return res;
        }

        /// <summary>
        /// A row of the account's guild's log about the member: value1 a GuildWarType for a siege play
        /// (value3 the other guild's name), or a Helper_Guild.GuildMemberLogType (value3 the member's name).
        /// </summary>
        internal static void Log(Seed seed, DefGuildMember member, int value1, string value3)
        {
            LogOf(seed).Add(new DefGuildLog { logUid = NextLogUid(seed), accountUid = member.accountUid, nickname = member.nickname, level = member.level, heroId = member.heroId,
                logDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), logType = (int)GuildLogTypeCL.System, value1 = value1, value3 = value3 });
        }

        /// <summary>
        /// The post goes on the board under the account's name.
        /// </summary>
        [Answer(Protocol.GUILD_POST_WRITE_ACK)]
        static S2C_GuildPostWrite GuildPostWrite(Seed seed, C2S_GuildPostWrite req)
        {
            DefGuildLog post = new DefGuildLog();
            post.logUid = NextLogUid(seed);
            post.accountUid = seed.account.accountUid;
            post.nickname = seed.account.nickname;
            post.level = seed.account.level;
            post.heroId = seed.heroes.Count > 0 ? seed.heroes[0].heroId : 0;
            post.logDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            post.logType = (int)GuildLogTypeCL.Post;
            post.value3 = req.message;
            LogOf(seed).Add(post);

            S2C_GuildPostWrite res = new S2C_GuildPostWrite();
            res.post = post;
            return res;
        }

        [Answer(Protocol.GUILD_RAID_INFO_ACK)]
        static S2C_GuildRaidInfo GuildRaidInfo(Seed seed, C2S_GuildRaidInfo req)
        {
            // the tries left are the account's guild raid tickets
            if (seed.ticket != null)
                seed.guildRaidInfo.remainCount = seed.ticket.guildRaid;
            return seed.guildRaidInfo;
        }

        /// <summary>
        /// The finish of a guild raid battle (BattleAnswers): the account's damage (its heroes' total
        /// attack damage in the battle's stats) comes off the seed's raid boss, and a raid ticket is used.
        /// </summary>
        internal static void GuildRaidFinish(Seed seed, C2S_PlayGameFinish req)
        {
            long damage = 0;
            foreach (DefBattleStatActor stat in req.battleStats)
                if (stat.isAccount)
                    damage += stat.totalAttackDamage;
            seed.guildRaidInfo.bossHP = System.Math.Max(0, seed.guildRaidInfo.bossHP - damage);
            if (seed.ticket != null)
                seed.ticket.guildRaid = System.Math.Max(0, seed.ticket.guildRaid - 1);
        }

        [Answer(Protocol.GUILD_RAID_MEMBER_RANK_LIST_ACK)]
        static S2C_GuildRaidMemberRankList GuildRaidMemberRankList(Seed seed, C2S_GuildRaidMemberRankList req)
        {
            S2C_GuildRaidMemberRankList res = new S2C_GuildRaidMemberRankList();
            res.memberRanks.AddRange(seed.guildRaidMemberRanks);
            return res;
        }

        /// <summary>
        /// The season as the seed holds it, with the registration the account last asked for and the
        /// attack under way with its two guilds, as the entry answer gave them.
        /// </summary>
        [Answer(Protocol.GWAR_INFO_ACK)]
        static S2C_GWarInfo GWarInfo(Seed seed, C2S_GWarInfo req)
        {
            S2C_GWarInfo res = new S2C_GWarInfo();
            res.season = seed.gwarSeason;
            res.attack = seed.gwarAttack;
            if (null != seed.gwarAttack)
            {
                res.guilds.Add(GuildWarAnswers.ToGWarGuild(seed, seed.guild));
                res.guilds.Add(GuildWarAnswers.ToGWarGuild(seed, seed.otherGuilds.Find(g => g.guildUid == seed.gwarAttack.dGuildUid)));
            }
            return res;
        }

        [Answer(Protocol.GWAR_RANK_LIST_ACK)]
        static S2C_GWarRankList GWarRankList(Seed seed, C2S_GWarRankList req)
        {
            S2C_GWarRankList res = new S2C_GWarRankList();
            res.isLast = req.isLast;
            res.guilds.AddRange(req.isLast ? seed.gwarLastRanks : seed.gwarRanks);
            return res;
        }

        static ulong NextGuildUid(Seed seed)
        {
            ulong uid = seed.guild != null ? seed.guild.guildUid : 0;
            foreach (DefGuild guild in seed.otherGuilds)
                if (guild.guildUid > uid)
                    uid = guild.guildUid;
            return uid + 1;
        }

        /// <summary>
        /// The account's guild becomes the given one, the account its only known member.
        /// </summary>
        static void SetAccountGuild(Seed seed, DefGuild guild, int grade)
        {
            DefGuildMember me = new DefGuildMember();
            me.accountUid = seed.account.accountUid;
            me.nickname = seed.account.nickname;
            me.level = seed.account.level;
            me.guildGrade = grade;
            me.loginTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (seed.heroes != null && seed.heroes.Count > 0)
            {
                me.heroUid = seed.heroes[0].heroUid;
                me.heroId = seed.heroes[0].heroId;
            }

            guild.memberCount += 1;
            seed.guild = guild;
            seed.joinRequestGuildUid = 0;
            seed.account.guildUid = guild.guildUid;
            seed.guildMembers = new List<DefGuildMember>(MembersOf(seed, guild.guildUid)) { me };
        }

        /// <summary>
        /// The uid after the highest of all guilds' log rows and posts.
        /// </summary>
        static ulong NextLogUid(Seed seed)
        {
            ulong uid = 1;
            foreach (List<DefGuildLog> guildLog in seed.guildLogs.Values)
                foreach (DefGuildLog held in guildLog)
                    uid = Math.Max(uid, held.logUid + 1);
            return uid;
        }

        static List<DefGuildLog> LogOf(Seed seed)
        {
            List<DefGuildLog> log;
            if (!seed.guildLogs.TryGetValue(seed.account.guildUid, out log))
                seed.guildLogs[seed.account.guildUid] = log = new List<DefGuildLog>();
            return log;
        }

        internal static List<DefGuildMember> MembersOf(Seed seed, ulong guildUid)
        {
            List<DefGuildMember> members;
            if (!seed.otherGuildMembers.TryGetValue(guildUid, out members))
                return new List<DefGuildMember>();
            foreach (DefGuildMember member in members)
                if (member.loginTime < 0)
                    member.loginTime += DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return members;
        }
    }
}
