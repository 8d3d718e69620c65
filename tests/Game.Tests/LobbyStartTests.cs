using ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The parts the start and the lobby hand on: the lobby's forced content, the chat taken from the connection's
    /// start and the area the temple's lobby view shows.
    /// </summary>
    public class LobbyStartTests : ManagerFixture
    {
        [Fact]
        public void Lobby_RunsTheFirstLoginTutorialTheAccountHasNotDone()
        {
            Account.TUTORIAL.Remove(2);
            LocalizeMgr.ChangeLanguage(LanguageType.English, false);
            GameObject lobby = EnterLobby().gameObject;

            TutorialWindow window = Object.FindObjectOfType<TutorialWindow>();
            RunUntil(() => LocalizeMgr.GetLocalizeString("ft_ui_tuto_lobby_welcome") == window.Dialog.Text.text);
            Assert.StartsWith("Welcome", window.Dialog.Text.text);
            // Back during the tutorial passes to what is under it (here the lobby's quit box, which Back takes away again)
            GameMgr.OnEscapeFunc();
            Assert.True(UIMgr.Instance.GetSubWindow(SubWindowType.gamequit).gameObject.activeSelf);
            GameMgr.OnEscapeFunc();
            RunUntil(() => !window.gameObject.activeSelf);

            // a finished tutorial is not started again
            lobby.SetActive(false);
            lobby.SetActive(true);
            Assert.False(window.gameObject.activeSelf);
        }

        [Fact]
        public void Lobby_TakesAnExpeditionUnderWayBackToTheExpeditionWindow()
        {
            BattleHandle_Expedition handle = (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
            server.seed.expedition.playState = (int)BattleState_Expedition.StageFinish;
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => handle.IsPlayingExpeditionState());

            EnterLobby();

            Assert.True(Object.FindObjectOfType<ExpeditionWindow>().isVisible);
            UIMgr.CloseWindow(WindowType.expedition);
        }

        [Fact]
        public void Temple_OpensOverItsLobbyAreaWhichItsCloseHidesAgain()
        {
            // the temple building; the temple's lobby view shows the lobby's temple area
            TouchBuilding(EnterLobby(), "Temple");
            TempleWindow window = (TempleWindow)UIMgr.Instance.GetMainWindow(WindowType.temple);
            LobbyExtendArea_Temple area = Object.FindObjectOfType<LobbyExtendArea_Temple>();
            Assert.True(area.gameObject.activeSelf);

            Touch(window, "Close");
            Assert.False(window.isVisible);
            // the last window closed hides the area again
            Assert.False(area.gameObject.activeSelf);
        }

        [Fact]
        public void Chat_TheChannelJoinedBeforeAnyChatWindowIsKept()
        {
            RunUntil(() => ChatNetworkMgr.client.IsJoinChatNormal());

            Assert.NotEqual(0, ChatDataMgr.Instance.channelID);
        }
    }
}
