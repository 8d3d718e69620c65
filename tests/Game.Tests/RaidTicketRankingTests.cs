using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The events the lobby UI's and windows' parts listen to, raised where their state changes:
    /// the guild raid's tickets, the world team arena's ranking, the lobby's arena rankings.
    /// </summary>
    public class RaidTicketRankingTests : ManagerFixture
    {
        [Fact]
        public void GuildRaid_LoginAndInfoRefreshTheLobbyTicket()
        {
            GuildWindow window = GuildTests.OpenGuild();
            Text ticket = Object.FindObjectOfType<LobbyUI>().transform.Find("TopBar/GuildRaidTicket").GetComponent<LobbyUI_GuildRaidTicket>().valueText;
            // the login's user state brought the seed's tickets
            Assert.Equal("3/3", ticket.text);

            server.seed.ticket.guildRaid = 1;
            // the guild window's raid button: the raid window asks for the raid's state
            Touch(window, "After/Raid");
            RunUntil(() => ticket.text.StartsWith("1/"));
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

        [Fact]
        public void LobbyRanking_EachArenasTabListsItsRankedPlayersWithTheirGrades()
        {
            // from the lobby: the ranking button opens on the single arena's ranking
            EnterLobby();
            Touch(Object.FindObjectOfType<LobbyUI>(), "Ranking");
            SubWindow_LobbyRankArena window = (SubWindow_LobbyRankArena)UIMgr.Instance.GetSubWindow(SubWindowType.rankArena);
            ScrollContent_ArenaRankListItem rows = window.arenaRankGroup.scrollContent;
            RunUntil(() => window.isVisible && server.seed.pvpRanks.Count == rows.itemCount);

            // each other tab asks its arena's ranking anew: a player ranked since shows up, my row with my score in that arena
            foreach ((string tab, DefPlayerPVP record) in new[] { ("Team", server.seed.teamPvp), ("Minor", server.seed.pvm), ("World", server.seed.worldPvp) })
            {
                server.seed.pvpRanks.Add(new DefPVPRank { grade = 1, nickname = tab, rank = server.seed.pvpRanks.Count + 1 });
                Touch(window, "Tabs/" + tab);
                RunUntil(() => server.seed.pvpRanks.Count == rows.itemCount);
                Assert.Equal(record.score.ToString(), rows.GetComponentsInChildren<ArenaRankListItem>().Single(row => row.userInfoText.text.Contains("Tester")).arenaScore.text);
            }
            Assert.All(rows.GetComponentsInChildren<ArenaRankListItem>(), row => Assert.NotNull(row.arenaGradeUI.gradeMark.sprite));
        }
    }
}
