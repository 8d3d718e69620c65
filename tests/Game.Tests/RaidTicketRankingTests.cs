using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The events the lobby UI's and windows' parts listen to, raised where their state changes:
    /// the guild raid's tickets, the world team arena's ranking.
    /// </summary>
    public class RaidTicketRankingTests : ManagerFixture
    {
        [Fact]
        public void GuildRaid_InfoRefreshesTheLobbyTicket()
        {
            server.seed.guildRaidInfo.remainCount = 3;
            // the guild window's raid button: the raid window asks for the raid's state
            Touch(GuildTests.OpenGuild(), "After/Raid");
            Text ticket = Object.FindObjectOfType<LobbyUI>().transform.Find("TopBar/GuildRaidTicket").GetComponent<LobbyUI_GuildRaidTicket>().valueText;

            RunUntil(() => ticket.text.StartsWith("3/"));
        }

        [Fact]
        public void WorldTeamArena_MyRankingArrivesInItsPanel()
        {
            server.seed.worldPvp.score = 1234;
            MainWindow window = ModeTests.OpenArena("WorldTeamArena", WindowType.worldteamArena, BattleTeamType.TeamArena);
            WorldTeamArenaMyRankUI rank = window.transform.Find("MyRank").GetComponent<WorldTeamArenaMyRankUI>();

            RunUntil(() => "1234" == rank.scoreText.text);
            Assert.Equal(1234, ((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld)).curScore);
            // my rank, the seed's ranking row of the account
            Assert.Equal(server.seed.pvpRanks.Find(row => row.accountUid == server.seed.account.accountUid).rank.ToString(), rank.rankText.text);
        }
    }
}
