// Stand-in for the game server's changes to who is in the account's guild, kept in the seed: the
// master's place handed over, a member banished, the account leaving, the guild disbanded. No guild
// rules beyond what the requests name: the new master and the one who handed over trade grades, a
// guild left goes back among the other guilds, and a disband marks the guild as disbanding (from
// now) until it is cancelled. A hand-over and a banishment go in the guild's log.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    static class GuildMemberAnswers
    {
        // DefGuild.state while a disband is under way.
        const int StateDestroying = 1;

        [Answer(Protocol.GUILD_CHANGE_MASTER_ACK)]
        static S2C_GuildChangeMaster GuildChangeMaster(Seed seed, C2S_GuildChangeMaster req)
        {
            S2C_GuildChangeMaster res = new S2C_GuildChangeMaster();
            DefGuildMember me = seed.guildMembers.Find(m => m.accountUid == seed.account.accountUid);
            DefGuildMember target = seed.guildMembers.Find(m => m.accountUid == req.accountUid);
            if (me != null && target != null && me != target)
            {
                int grade = target.guildGrade;
                target.guildGrade = me.guildGrade;
                me.guildGrade = grade;
                res.members.Add(target);
                res.members.Add(me);
                GuildAnswers.Log(seed, target, (int)Helper_Guild.GuildMemberLogType.ChangeMaster, target.nickname);
            }
            return res;
        }

        [Answer(Protocol.GUILD_BANISH_ACK)]
        static S2C_GuildBanish GuildBanish(Seed seed, C2S_GuildBanish req)
        {
            S2C_GuildBanish res = new S2C_GuildBanish();
            DefGuildMember member = seed.guildMembers.Find(m => m.accountUid == req.accountUid);
            if (req.accountUid != seed.account.accountUid && RemoveMember(seed, req.accountUid))
            {
                res.accountUid = req.accountUid;
                GuildAnswers.Log(seed, member, (int)Helper_Guild.GuildMemberLogType.Banish, member.nickname);
            }
            return res;
        }

        [Answer(Protocol.GUILD_LEAVE_ACK)]
        static S2C_GuildLeave GuildLeave(Seed seed, C2S_GuildLeave req)
        {
            RemoveMember(seed, seed.account.accountUid);
            seed.account.guildUid = 0;
            // the guild left goes back among the others, where a search and a join find it
            seed.otherGuilds.Add(seed.guild);
            seed.otherGuildMembers[seed.guild.guildUid] = seed.guildMembers;
            seed.guild = null;
            seed.guildMembers = new List<DefGuildMember>();
            return new S2C_GuildLeave();
        }

        [Answer(Protocol.GUILD_DESTROY_ACK)]
        static S2C_GuildDestroy GuildDestroy(Seed seed, C2S_GuildDestroy req)
        {
            S2C_GuildDestroy res = new S2C_GuildDestroy();
            if (seed.guild != null)
            {
                seed.guild.state = req.isCancel ? 0 : StateDestroying;
                seed.guild.updateDate = req.isCancel ? 0 : DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                res.state = seed.guild.state;
                res.destroyTime = seed.guild.updateDate;
            }
            return res;
        }

        static bool RemoveMember(Seed seed, ulong accountUid)
        {
            if (seed.guildMembers.RemoveAll(m => m.accountUid == accountUid) == 0)
                return false;

            seed.guild.memberCount -= 1;
            return true;
        }
    }
}
