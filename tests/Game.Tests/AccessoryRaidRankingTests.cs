using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The events windows listen to, raised where their state changes: the guild raid's tickets,
    /// the world team arena's ranking.
    /// </summary>
    public class AccessoryRaidRankingTests : ManagerFixture
    {
        static T OpenPrefab<T>(string _name) where T : Component
        {
            T component = Object.Instantiate(Resources.Load<T>("events/" + _name));
            component.gameObject.SetActive(true);
            return component;
        }

        [Fact]
        public void GuildRaid_InfoRefreshesTheLobbyTicket()
        {
            server.seed.guildRaidInfo.remainCount = 3;
            LobbyUI_GuildRaidTicket ticket = OpenPrefab<LobbyUI_GuildRaidTicket>("raidTicket");

            GuildRaidMgr.Instance.TryGuildRaidInfo();
            RunUntil(() => ticket.valueText.text.StartsWith("3/"));
        }

        [Fact]
        public void WorldTeamArena_MyRankingArrivesInItsPanel()
        {
            server.seed.worldPvp.score = 1234;
            WorldTeamArenaMyRankUI rank = OpenPrefab<WorldTeamArenaMyRankUI>("worldRank");

            RunUntil(() => "1234" == rank.scoreText.text);
            Assert.Equal(1234, ((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld)).curScore);
            // my rank, the seed's ranking row of the account
            Assert.Equal(server.seed.pvpRanks.Find(row => row.accountUid == server.seed.account.accountUid).rank.ToString(), rank.rankText.text);
        }
    }
}
