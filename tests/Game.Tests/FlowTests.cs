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
            CombatPrepareWindow prepare = (CombatPrepareWindow)UIMgr.OpenWindow(WindowType.combatPrepare);
            RunUntil(() => prepare.isVisible);
            Touch(prepare, "Deploy");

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
            EnterLobby();
            LobbyUI lobbyUI = Object.FindObjectOfType<LobbyUI>();
            Touch(lobbyUI, "ViewRight");
            Assert.False(lobbyUI.lobbyViewRightButton.gameObject.activeSelf);

            UIMgr.OpenWindow(WindowType.combatPrepare);
            Assert.Equal(LobbyViewType.CombatPrepare, LobbyMgr.Instance.lobbyViewActiveType);
            UIMgr.CloseWindow(WindowType.combatPrepare);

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
            HelpWindow help = (HelpWindow)UIMgr.Instance.GetMainWindow(WindowType.help);
            // as the help prefab holds them: a tab group per parent topic and a content group each
            // with its topics; a topic has its pages and the pager
            HelpPage pager = new GameObject("pager").AddComponent<HelpPage>();
            pager.text_PageNumber = new GameObject("pageNumber").AddComponent<Text>();
            pager.PreviousObj = new GameObject("previous");
            pager.NextObj = new GameObject("next");
            help.ChildGroupUI = new List<ToggleGroupUI>();
            help.ContentGroups = new List<HelpContentGroup>();
            for (int i = 0; i < 2; i++)
            {
                help.ChildGroupUI.Add(new GameObject("tabs" + i).AddComponent<ToggleGroupUI>());
                HelpContentGroup group = new GameObject("group" + i, typeof(RectTransform)).AddComponent<HelpContentGroup>();
                group.HelpContentLists = new List<HelpContent>();
                for (int j = 0; j < 2; j++)
                {
                    HelpContent topic = new GameObject("topic" + j).AddComponent<HelpContent>();
                    topic.conentObject = new[] { new GameObject("page0"), new GameObject("page1") };
                    topic._HelpPage = pager;
                    topic._HelpWindow = help;
                    group.HelpContentLists.Add(topic);
                }
                help.ContentGroups.Add(group);
            }

            SubWindow_RuneEnhance enhance = (SubWindow_RuneEnhance)UIMgr.Instance.GetSubWindow(SubWindowType.runeEnhance);
            enhance.helpLink.ParentIndex = eParentHelpType.RUNE;
            enhance.helpLink.ChildIndex = 1;
            enhance.OnClickOpenHelp();

            HelpContent shown = help.ContentGroups[1].HelpContentLists[1];
            Assert.True(help.gameObject.activeSelf);
            Assert.True(shown.gameObject.activeSelf);
            Assert.False(help.ContentGroups[0].HelpContentLists[1].gameObject.activeSelf);
            Assert.False(help.ContentGroups[1].HelpContentLists[0].gameObject.activeSelf);
            Assert.True(shown.conentObject[0].activeSelf);
            Assert.Equal("1/2", pager.text_PageNumber.text);

            pager.Onclick_NextPage();
            Assert.False(shown.conentObject[0].activeSelf);
            Assert.True(shown.conentObject[1].activeSelf);
            Assert.Equal("2/2", pager.text_PageNumber.text);
            Assert.False(pager.NextObj.activeSelf);
        }
    }
}
