// Stand-in for the game server's friend handling: the account's friends, the friend requests it
// received and sent, the other players it may ask, and its friendship points; the roulette's free
// spin time. No game rules beyond keeping these lists: points and spins cost and give nothing.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        /// <summary>Players who asked the account to be a friend.</summary>
        public List<DefFriend> receiveFriends { get; set; } = new List<DefFriend>();
        /// <summary>Players the account asked.</summary>
        public List<DefFriend> sendFriends { get; set; } = new List<DefFriend>();
        /// <summary>Other players the account may ask.</summary>
        public List<DefFriend> recommandFriends { get; set; } = new List<DefFriend>();
        /// <summary>Other players' profiles and teams, for the team request.</summary>
        public List<S2C_OtherPlayerTeam> otherPlayerTeams { get; set; } = new List<S2C_OtherPlayerTeam>();
        /// <summary>Unix time from which the next roulette spin is free.</summary>
        public long rouletteNextFreeTime { get; set; }
    }

    static class SocialAnswers
    {
        static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        static bool IsKnown(Seed seed, ulong uid)
        {
            return seed.friends.Exists(f => f.accountUid == uid) || seed.sendFriends.Exists(f => f.accountUid == uid);
        }

        [Answer(Protocol.FRIEND_RECOMMAND_LIST_ACK)]
        static S2C_FriendRecommandList FriendRecommandList(Seed seed, C2S_FriendRecommandList req)
        {
            S2C_FriendRecommandList res = new S2C_FriendRecommandList();
            res.friends.AddRange(seed.recommandFriends.FindAll(f => !IsKnown(seed, f.accountUid)));
            return res;
        }

        /// <summary>
        /// The player asked (by uid, or by nickname when the uid is 0) waits among the sent
        /// requests; a player unknown, already a friend or already asked gives no friend.
        /// </summary>
        [Answer(Protocol.FRIEND_REQUEST_ACK)]
        static S2C_FriendRequest FriendRequest(Seed seed, C2S_FriendRequest req)
        {
            Predicate<DefFriend> match = f => req.accountUid != 0 ? f.accountUid == req.accountUid : f.nickname == req.nickname;
            DefFriend player = seed.recommandFriends.Find(match) ?? seed.receiveFriends.Find(match);

            S2C_FriendRequest res = new S2C_FriendRequest();
            if (player != null && player.accountUid != seed.account.accountUid && !IsKnown(seed, player.accountUid))
            {
                seed.sendFriends.Add(player);
                res.friend = player;
            }
            return res;
        }

        [Answer(Protocol.FRIEND_ACCEPT_ACK)]
        static S2C_FriendAccept FriendAccept(Seed seed, C2S_FriendAccept req)
        {
            S2C_FriendAccept res = new S2C_FriendAccept();
            foreach (ulong uid in req.accountUids)
            {
                DefFriend player = seed.receiveFriends.Find(f => f.accountUid == uid);
                if (player == null)
                    continue;
                seed.receiveFriends.Remove(player);
                seed.friends.Add(player);
                res.friends.Add(player);
            }
            return res;
        }

        [Answer(Protocol.FRIEND_REFUSE_ACK)]
        static S2C_FriendRefuse FriendRefuse(Seed seed, C2S_FriendRefuse req)
        {
            seed.receiveFriends.RemoveAll(f => f.accountUid == req.accountUid);
            S2C_FriendRefuse res = new S2C_FriendRefuse();
            res.accountUid = req.accountUid;
            return res;
        }

        /// <summary>
        /// The friends named are given a point now (the client sends only those it may give one).
        /// </summary>
        [Answer(Protocol.FRIEND_SEND_POINT_ACK)]
        static S2C_FriendSendPoint FriendSendPoint(Seed seed, C2S_FriendSendPoint req)
        {
            S2C_FriendSendPoint res = new S2C_FriendSendPoint();
            res.friendPointTime = Now;
            foreach (DefFriend friend in seed.friends)
            {
                if (req.accountUids.Contains(friend.accountUid))
                {
                    friend.friendPointTime = res.friendPointTime;
                    res.accountUids.Add(friend.accountUid);
                }
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.ROULETTE_INFO_ACK)]
        static S2C_RouletteInfo RouletteInfo(Seed seed, C2S_RouletteInfo req)
        {
            S2C_RouletteInfo res = new S2C_RouletteInfo();
            res.nextFreeTime = seed.rouletteNextFreeTime;
            return res;
        }

        /// <summary>
        /// A free spin makes the next one free a day later.
        /// </summary>
        public static long SpinRoulette(Seed seed, bool isFree)
        {
            if (isFree)
                seed.rouletteNextFreeTime = Now + 86400;
            return seed.rouletteNextFreeTime;
        }
    }
}
