using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using ProtoDefine.GameProtocol;

// Tests share NetworkMgr, the managers and the player loop, which are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    static class TestRun
    {
        /// <summary>
        /// The shipped data folder (data/ of the checkout the tests were built from).
        /// </summary>
        internal static readonly string DataPath = FindDataPath();

        static string FindDataPath()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "data", "config.json")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "data");
        }

        /// <summary>
        /// The run reads the shipped data and keeps its player prefs and downloads in a folder of its
        /// own, empty at the start, apart from other runs and from the program's.
        /// </summary>
        [ModuleInitializer]
        internal static void Start()
        {
            EngineLoop.DataPath = DataPath;
            string dir = Directory.CreateTempSubdirectory("Game.Tests.").FullName;
            EngineLoop.PersistentDataPath = dir;
            AppDomain.CurrentDomain.ProcessExit += (sender, args) => Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// A game server stand-in on loopback with its seed account logged in to the lobby.
    /// </summary>
    public abstract class ManagerFixture : IDisposable
    {
        protected readonly GameServerStandIn.Server server;

        static ManagerFixture()
        {
            GameDataSheetManager.LoadAll();
        }

        protected ManagerFixture()
        {
            ResetClient();
            server = new GameServerStandIn.Server(Path.Combine(TestRun.DataPath, "server", "seed.json"));
            GameServer.AddGameServer(GameServer.curGameServerName, server.Start());
            ChatNetworkMgr.AddChatServer(GameServer.curGameServerName, server.ChatAddress);

            NetworkMgr mgr = NetworkMgr.GetInstance();
            mgr.TryLogin("tester", "secret");
            RunUntil(() => !mgr.isRequestingStatus());
        }

        /// <summary>
        /// What an earlier test left goes, as in a new start of the game: the requests it left in flight
        /// end, the windows it opened close (their Back handlers with them) and the window manager starts anew (its windows load again
        /// from their bundles), its battle is released as leaving it does, the battle handles start anew, a fresh scene drops the
        /// objects it made, and the managers whose state the login keeps or does not bring (heroes with
        /// their team marks, battle teams, guild lists, the battle, the friend picked for it, the rankings kept, the lobby view a window left) start anew.
        /// </summary>
        public static void ResetClient()
        {
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            UIMgr.CloseAllWindow();
            UnityEngine.Object.DestroyImmediate(UIMgr.Instance.gameObject);
            BattleStage stage = BattleMgr.instance.GetCurrentStage();
            if (stage != null)
                stage.Release();
            // the battle handles start anew (a list asked or a ranking kept by the last test no longer holds a request back)
            ((System.Collections.IDictionary)typeof(BattleHandle).GetField("_battleHandleDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            Application.LoadLevel("test");
            EngineLoop.Frame();
            foreach (Type mgr in new[] { typeof(ActorDataMgr), typeof(BattleTeamMgr), typeof(GuildMgr), typeof(GuildRaidMgr), typeof(BattleMgr), typeof(FriendDataMgr), typeof(SuccessRankMgr) })
                mgr.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            LobbyMgr.Instance.lobbyViewActiveType = null;
        }

        /// <summary>
        /// A new start of the game logs in to the stand-in's account again: the client keeps nothing of the
        /// session before.
        /// </summary>
        protected static void LoginAgain()
        {
            ResetClient();
            NetworkMgr mgr = NetworkMgr.GetInstance();
            mgr.TryLogin("tester", "secret");
            RunUntil(() => !mgr.isRequestingStatus());
        }

        public void Dispose()
        {
            ChatNetworkMgr.client.Disconnect();
            server.Stop();
        }

        /// <summary>
        /// The lobby that the login leads to: its scene and UI scene, loaded by the game's own loader from their views.
        /// </summary>
        protected static Lobby EnterLobby()
        {
            LoadScene.GotoLobby();
            RunUntil(() => UnityEngine.Object.FindObjectOfType<LobbyUI>() != null && UnityEngine.Object.FindObjectOfType<LoadScene>() == null);
            return UnityEngine.Object.FindObjectOfType<Lobby>();
        }

        /// <summary>
        /// A player's touch on an object: its click handlers (a button, a toggle, a touch slot...), as the event system calls them.
        /// </summary>
        protected static void Touch(GameObject target)
        {
            foreach (UnityEngine.EventSystems.IPointerClickHandler handler in target.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>())
                handler.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        }

        /// <summary>
        /// The text a window or scene object shows at the path below it.
        /// </summary>
        protected static string Shown(Component root, string path) => root.transform.Find(path).GetComponent<UnityEngine.UI.Text>().text;

        /// <summary>
        /// A touch on the object at the path below a window or scene object, as its view holds it.
        /// </summary>
        protected static void Touch(Component root, string path)
        {
            Transform target = root.transform;
            foreach (string name in path.Split('/'))
            {
                target = target.Cast<Transform>().FirstOrDefault(child => child.name == name);
                Assert.True(target != null, path);
            }
            Touch(target.gameObject);
        }

        /// <summary>
        /// A player's tap on a lobby building that the lobby camera shows, as TouchEvent passes a touch on (the
        /// stand-in has no touch screen): the lobby env takes the touch down on the building, its release and the click.
        /// </summary>
        protected static void TouchBuilding(Lobby lobby, string name)
        {
            Transform building = lobby.LobbyEnv.transform.Find(name);
            Vector3 pos = lobby.lobbyCamera.curCamera.WorldToScreenPoint(building.position);
            Assert.True(0 <= pos.x && pos.x <= Screen.width && 0 <= pos.y && pos.y <= Screen.height, name + " is not on the screen");
            object Handlers(string field) => typeof(TouchEvent).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ((Action<TouchPhase, int, float, float, float, float>)Handlers("eventBegin0"))?.Invoke(TouchPhase.Began, 0, pos.x, pos.y, 0f, 0f);
            ((Action<TouchPhase, int, float, float, float, float>)Handlers("eventEnd0"))?.Invoke(TouchPhase.Ended, 0, pos.x, pos.y, 0f, 0f);
            ((Action<int, float, float>)Handlers("eventClick"))?.Invoke(0, pos.x, pos.y);
        }

        public static void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 20000 && !done(); ++i)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Frames until done or maxFrames have run (a battle's long run), with no assert.
        /// </summary>
        protected static void RunFrames(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); ++i)
            {
                EngineLoop.Frame();
                if (0 == i % 20)
                    System.Threading.Thread.Sleep(1);
            }
        }
    }

    /// <summary>
    /// The login fills the account's state, and each manager of the account and the lobby sends
    /// its request and raises the event its windows listen to with the reply.
    /// </summary>
    public class ManagerTests : ManagerFixture
    {
        [Fact]
        public void Login_FillsAccountCurrencyItemsAndHeroes()
        {
            Assert.Equal(NetState.Lobby, NetworkMgr.GetInstance().CurrentState);
            Assert.Equal("Tester", AccountMgr.Instance.nickName);
            Assert.Equal(12, AccountMgr.Instance.level);
            Assert.Equal(new[] { 1, 2 }, Account.TUTORIAL);
            Assert.Equal(25000, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(40, ItemInfoMgr.Instance.GetItemCount(2001));
            Assert.Equal(server.seed.heroes.Count, ActorDataMgr.Instance.actorCount);
            Assert.Equal(10011, ActorDataMgr.Instance.GetActorData(1001).actorID);
            Assert.True(ActorDataMgr.Instance.GetActorData(1003).IsLockActor);
        }

        [Fact]
        public void BattleTeam_SavedMembersFillTheTeam()
        {
            BattleTeamType? changed = null;
            BattleTeamMgr.eventChangedBattleTeamMember += type => changed = type;

            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Normal, 1, new ulong[] { 1003, 1001 });
            RunUntil(() => changed != null);
            BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Normal, 1);
            Assert.Equal(1003UL, team.GetMember(0).actorSerialID);
            Assert.Equal(1001UL, team.GetMember(1).actorSerialID);
        }

        [Fact]
        public void ContentsUnlock_LoginAsksWhichContentsTheServerSwitchedOff()
        {
            server.seed.lockMapTypes.Add((int)GDE_MapType.Arena);
            bool? allUnlock = null;
            ContentsUnlockChecker.eventChangedUnlockContent += all => allUnlock = all;

            NetworkMgr.GetInstance().TryLogin("tester", "secret");
            RunUntil(() => false == allUnlock);
            Assert.True(ContentsUnlockChecker.Instance.IsLockContents(GDE_MapType.Arena));
            Assert.False(Helper_Account.IsUnlockLevel(GDE_MapType.Arena));
        }
    }
}
