// Stand-in for the game server's account handling: login, register, account snapshot, options.
using System.Threading;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    static class AccountAnswers
    {
        static long _lastSessionId;

        [Answer(Protocol.LOGIN_ACK)]
        static S2C_Login Login(Seed seed, C2S_Login req)
        {
            S2C_Login res = new S2C_Login();
            res.sessionId = (ulong)Interlocked.Increment(ref _lastSessionId);
            res.sessionKey = (uint)res.sessionId;
            res.isNewAccount = string.IsNullOrEmpty(seed.account.nickname);
            res.loginTypes.AddRange(seed.loginTypes);
            return res;
        }

        [Answer(Protocol.ACCOUNT_REGISTER_ACK)]
        static S2C_AccountRegister AccountRegister(Seed seed, C2S_AccountRegister req)
        {
            seed.account.nickname = req.nickname;
            return new S2C_AccountRegister();
        }

        [Answer(Protocol.ACCOUNT_LOGIN_ACK)]
        static S2C_AccountLogin AccountLogin(Seed seed, C2S_AccountLogin req)
        {
            // the account's row in its guild's member list holds the time it logged in
            DefGuildMember me = seed.guildMembers.Find(m => m.accountUid == seed.account.accountUid);
            if (me != null)
                me.loginTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();

            S2C_AccountLogin res = new S2C_AccountLogin();
            res.account = seed.account;
            res.heroes.AddRange(seed.heroes);
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            res.teams.AddRange(seed.teams);
            return res;
        }

        [Answer(Protocol.ACCOUNT_CHANGE_PUSH_OPTION_ACK)]
        static S2C_AccountChangePushOption AccountChangePushOption(Seed seed, C2S_AccountChangePushOption req)
        {
            S2C_AccountChangePushOption res = new S2C_AccountChangePushOption();
            res.eventPush = req.eventPush;
            return res;
        }
    }
}
