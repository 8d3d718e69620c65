using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    using UnityEngine;

    /// <summary>
    /// The start as the host runs it: logo, load tasks, config.json, data sheets, login window, login against the game
    /// server stand-in, lobby.
    /// </summary>
    public class BootTests : IDisposable
    {
        readonly string dataPath;
        readonly GameServerStandIn.Server server;

        public BootTests()
        {
            dataPath = TestRun.DataPath;
            // Some tests point DataPath at temporary folders, so Dispose sets it back for the
            // tests that follow.
            EngineLoop.DataPath = dataPath;
            EngineLoop.QuitRequested = false;
            ManagerFixture.ResetClient();
            server = Program.StartServer(dataPath);
        }

        public void Dispose()
        {
            server.Stop();
            EngineLoop.DataPath = dataPath;
            EngineLoop.QuitRequested = false;
        }

        [Fact]
        public void StartsFromTheLogoAndReachesTheLobby()
        {
            // The budget allows at most 20000 frames beyond the current count, and the run stops
            // sooner once a LobbyUI exists.
            Program.Run(EngineLoop.FrameCount + 20000, () => Object.FindObjectOfType<LobbyUI>() != null);

            Assert.NotNull(Object.FindObjectOfType<Lobby>());
            Assert.NotNull(Object.FindObjectOfType<LobbyUI>());
            Assert.Equal(NetState.Lobby, NetworkMgr.GetInstance().CurrentState);
            Assert.Equal(server.BaseUrl + "/proto", GameServer.curAuthServerAddress);
            Assert.False(Object.FindObjectOfType<LoginWindow>() != null);
        }

        [Fact]
        public void ConfigWithAnIssueShowsTheNoticeAndQuitsOnConfirm()
        {
            string dir = Path.Combine(Path.GetTempPath(), "boot_tests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The config names an issue and no servers, so 200 frames bring up the notice, but the
            // quit comes only with the confirm.
            File.WriteAllText(Path.Combine(dir, "config.json"), "{ \"issue\": \"GameVersion\", \"server_list_count\": 0 }");
            EngineLoop.DataPath = dir;

            LoadScene.GotoGameInitialize();
            for (int i = 0; i < 200; ++i)
                EngineLoop.Frame();
            Assert.False(EngineLoop.QuitRequested);

            SystemMessageManager.Instance.OnClickButton(true);

            Assert.True(EngineLoop.QuitRequested);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ConfigThatFailsToParseRetriesOnEachConfirmAndGoesOn()
        {
            string dir = Path.Combine(Path.GetTempPath(), "boot_tests_" + Guid.NewGuid().ToString("N"));
            // The whole data folder is copied so that config.json is the only file that differs.
            foreach (string file in Directory.GetFiles(dataPath, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(dir, Path.GetRelativePath(dataPath, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            File.WriteAllText(Path.Combine(dir, "config.json"), "{ \"issue\": ");
            EngineLoop.DataPath = dir;
            LoadScene[] before = Object.FindObjectsOfType<LoadScene>();

            LoadScene.GotoGameInitialize();
            // Other LoadScene objects may already exist, so the loader this call creates is the
            // one missing from the earlier snapshot.
            LoadScene loader = Array.Find(Object.FindObjectsOfType<LoadScene>(), l => Array.IndexOf(before, l) < 0);
            // There are at most 20 rounds of 200 frames and a confirm, and the loop ends early
            // once Unity's bool test reports the loader destroyed.
            for (int n = 0; n < 20 && loader; ++n)
            {
                for (int i = 0; i < 200; ++i)
                    EngineLoop.Frame();
                SystemMessageManager.Instance.OnClickButton(true);
            }

            Assert.False(loader);
            AssetBundleManager.Destroy();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FirstAndLastMainWindowAreAnnounced()
        {
            // With UIMgr's object destroyed, the count starts with no windows open.
            Object.DestroyImmediate(UIMgr.Instance.gameObject);
            int first = 0, last = 0;
            Action onFirst = () => ++first, onLast = () => ++last;
            UIMgr.eventOpenFirstWindow += onFirst;
            UIMgr.eventClosedLastWindow += onLast;

            UIMgr.OpenWindow(WindowType.mailbox);
            UIMgr.OpenWindow(WindowType.mission);
            UIMgr.CloseWindow(WindowType.mailbox);
            // Closing the mailbox while the mission window stays open announces nothing.
            Assert.Equal((1, 0), (first, last));

            UIMgr.CloseWindow(WindowType.mission);
            Assert.Equal((1, 1), (first, last));

            UIMgr.eventOpenFirstWindow -= onFirst;
            UIMgr.eventClosedLastWindow -= onLast;
        }
    }
}
