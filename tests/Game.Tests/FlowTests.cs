using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Flows that stopped half way: closing the prepare window in formation mode saves the team, a
    /// finished tutorial stays finished over a restart, the lobby view follows the main windows.
    /// </summary>
    public class FlowTests : ManagerFixture
    {
        [Fact]
        public void Formation_ClosingAndSavingSavesTheTeamAndClosesTheWindow()
        {
            // from the lobby: the first scenario map's prepare window, a hero put in the team
            CombatPrepareWindow prepare = BattleTests.PrepareScenarioMap(0, 1);

            Touch(prepare, "Close");
            MessageBox.Instance.OnClick_Ok();

            // the window closes on the answer to the team's save
            RunUntil(() => !prepare.isVisible);
        }

        [Fact]
        public void Tutorial_FinishedInTheLobbyIsNotStartedAgainAfterARestart()
        {
            server.seed.account.tutorials.Remove(2);
            Account.TUTORIAL.Remove(2);
            FieldInfo loaded = typeof(Lobby).GetField("_tutorialDatas", BindingFlags.NonPublic | BindingFlags.Static);
            loaded.SetValue(null, null);
            EnterLobby();
            TutorialWindow window = Object.FindObjectOfType<TutorialWindow>();
            RunUntil(() => !window.gameObject.activeSelf);

            // a new start: the login and the tutorial data come again
            ResetClient();
            loaded.SetValue(null, null);
            NetworkMgr.GetInstance().TryLogin("tester", "secret");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            EnterLobby();
            Assert.Null(Object.FindObjectOfType<TutorialWindow>());
        }

        [Fact]
        public void LobbyView_ClosingTheLastWindowBringsTheLobbyViewBackToTheCentre()
        {
            Lobby lobby = EnterLobby();
            LobbyUI lobbyUI = Object.FindObjectOfType<LobbyUI>();
            Touch(lobbyUI, "ViewRight");
            Assert.False(lobbyUI.lobbyViewRightButton.gameObject.activeSelf);

            // from there: the first scenario map's prepare window; its close, then Back on the map list and the adventure window
            CombatPrepareWindow prepare = BattleTests.OpenScenarioPrepare(0, lobby);
            Assert.Equal(LobbyViewType.CombatPrepare, LobbyMgr.Instance.lobbyViewActiveType);
            // a team slot opens the hero info window over it, and Back brings the prepare window's lobby view back
            LobbyExtendArea_CombatPrepare area = Object.FindObjectOfType<LobbyExtendArea_CombatPrepare>();
            RunUntil(() => !area.IsAsyncLoading());
            Touch(prepare, "Team/Slot0/Card");
            Assert.Equal(LobbyViewType.ActorInfo, LobbyMgr.Instance.lobbyViewActiveType);
            Assert.False(area.gameObject.activeSelf);
            GameMgr.OnEscapeFunc();
            Assert.Equal(LobbyViewType.CombatPrepare, LobbyMgr.Instance.lobbyViewActiveType);
            Assert.True(area.gameObject.activeSelf);
            Touch(prepare, "Close");
            GameMgr.OnEscapeFunc();
            GameMgr.OnEscapeFunc();

            Assert.Null(LobbyMgr.Instance.lobbyViewActiveType);
            Assert.True(lobbyUI.lobbyViewLeftButton.gameObject.activeSelf);
            Assert.True(lobbyUI.lobbyViewRightButton.gameObject.activeSelf);
        }

        /// <summary>
        /// The help button of the rune enhance window (its help link: rune topics, the second
        /// topic) opens the help window on that topic at its first page; next turns the page.
        /// </summary>
        [Fact]
        public void Help_LinkOpensItsTopicAtTheFirstPageAndNextTurnsThePage()
        {
            Touch(EconomyTests.OpenRunePopup(RuneDataMgr.Instance.FindRune(602)), "Enhance");
            Touch(UIMgr.Instance.GetSubWindow(SubWindowType.runeEnhance), "Help");

            HelpWindow help = Object.FindObjectOfType<HelpWindow>();
            HelpContent shown = help.ContentGroups[1].HelpContentLists[1];
            HelpPage pager = shown._HelpPage;
            Assert.True(help.gameObject.activeSelf);
            Assert.True(shown.gameObject.activeSelf);
            Assert.False(help.ContentGroups[0].HelpContentLists[1].gameObject.activeSelf);
            Assert.False(help.ContentGroups[1].HelpContentLists[0].gameObject.activeSelf);
            Assert.True(shown.conentObject[0].activeSelf);
            Assert.Equal("1/2", pager.text_PageNumber.text);

            Touch(help, "Pager/Next");
            Assert.False(shown.conentObject[0].activeSelf);
            Assert.True(shown.conentObject[1].activeSelf);
            Assert.Equal("2/2", pager.text_PageNumber.text);
            Assert.False(pager.NextObj.activeSelf);
        }
    }
}
