using System.Reflection;
using UnityEngine;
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
            BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamType.Normal, 0);
            CombatPrepareWindow prepare = (CombatPrepareWindow)UIMgr.OpenWindow(WindowType.combatPrepare);
            RunUntil(() => prepare.isVisible);
            prepare.OnClickDeployTeam();

            prepare.OnClickCloseBtn();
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
            GameObject lobby = new GameObject("scLobby");
            lobby.AddComponent<Lobby>();
            TutorialWindow window = Object.FindObjectOfType<TutorialWindow>();
            RunUntil(() => !window.gameObject.activeSelf);
            Object.Destroy(lobby);

            // a new start: the login and the tutorial data come again
            ResetClient();
            loaded.SetValue(null, null);
            NetworkMgr.GetInstance().TryLogin("tester", "secret");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            lobby = new GameObject("scLobby");
            lobby.AddComponent<Lobby>();
            Assert.Null(Object.FindObjectOfType<TutorialWindow>());
            Object.Destroy(lobby);
        }

        [Fact]
        public void LobbyView_ClosingTheLastWindowBringsTheLobbyViewBackToTheCentre()
        {
            GameObject lobby = new GameObject("scLobby");
            lobby.AddComponent<Lobby>();
            LobbyUI lobbyUI = Object.Instantiate(Resources.Load<LobbyUI>("flows/lobbyUI"));
            lobbyUI.gameObject.SetActive(true);
            EngineLoop.Frame();
            lobbyUI.lobbyViewRightButton.onClick.Invoke();
            Assert.False(lobbyUI.lobbyViewRightButton.gameObject.activeSelf);

            UIMgr.OpenWindow(WindowType.combatPrepare);
            Assert.Equal(LobbyViewType.CombatPrepare, LobbyMgr.Instance.lobbyViewActiveType);
            UIMgr.CloseWindow(WindowType.combatPrepare);

            Assert.Null(LobbyMgr.Instance.lobbyViewActiveType);
            Assert.True(lobbyUI.lobbyViewLeftButton.gameObject.activeSelf);
            Assert.True(lobbyUI.lobbyViewRightButton.gameObject.activeSelf);
            Object.Destroy(lobby);
            Object.Destroy(lobbyUI.gameObject);
        }
    }
}
