using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A tutorial that can be skipped asks first: skipping ends it as its last step does.
    /// </summary>
    public class TutorialSkipTests : ManagerFixture
    {
        [Fact]
        public void Tutorial_SkippedInTheLobbyIsSavedAndTheWindowCloses()
        {
            server.seed.account.tutorials.Remove(2);
            Account.TUTORIAL.Remove(2);
            Dictionary<TutorialTriggerType, List<TutorialData>> datas = TutorialDataLoader.Load();
            datas[TutorialTriggerType.Login].Find(_data => _data.ID == 2).TutorialSkip = true;
            typeof(Lobby).GetField("_tutorialDatas", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, datas);
            EnterLobby();
            TutorialWindow window = Object.FindObjectOfType<TutorialWindow>();
            Assert.True(window.messageBox_Skip.gameObject.activeSelf);

            window.messageBox_Skip.OnClick_Ok();
            // its steps do not start: nothing blocks the touches
            Assert.False(window.BlockBackGround.activeSelf);

            RunUntil(() => Account.TUTORIAL.Contains(2));
            Assert.False(window.gameObject.activeSelf);
            Assert.Contains(2, server.seed.account.tutorials);
            typeof(Lobby).GetField("_tutorialDatas", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }
}
