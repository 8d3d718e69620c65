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
        public void GuildRaid_LoginAndInfoBringTheTicketsTheLobbyAndRaidWindowShow()
        {
            // a new start of the game with one raid ticket left
            server.seed.ticket.guildRaid = 1;
            LoginAgain();
            GuildWindow window = GuildTests.OpenGuild();
            Text ticket = Object.FindObjectOfType<LobbyUI>().transform.Find("TopBar/GuildRaidTicket").GetComponent<LobbyUI_GuildRaidTicket>().valueText;
            // the login's user state brought the seed's tickets
            Assert.Equal("1/3", ticket.text);

            // the guild window's raid button: the raid window asks for the raid's state and shows the tries left
            Touch(window, "After/Raid");
            MainWindow raid = UIMgr.Instance.GetMainWindow(WindowType.guildRaid);
            RunUntil(() => raid.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal("1", Shown(raid, "Remain"));
            Assert.Equal("1/3", ticket.text);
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
        public void LobbyRanking_ListsTheRankedPlayersWithTheirGrades()
        {
            // from the lobby: the ranking button opens on the single arena's ranking
            EnterLobby();
            Touch(Object.FindObjectOfType<LobbyUI>(), "Ranking");
            SubWindow_LobbyRankArena window = (SubWindow_LobbyRankArena)UIMgr.Instance.GetSubWindow(SubWindowType.rankArena);
            ScrollContent_ArenaRankListItem rows = window.arenaRankGroup.scrollContent;
            RunUntil(() => window.isVisible && server.seed.pvpRanks.Count == rows.itemCount);

            Assert.All(rows.GetComponentsInChildren<ArenaRankListItem>(), row => Assert.NotNull(row.arenaGradeUI.gradeMark.sprite));
        }
    }
}
