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
        /// The run keeps its player prefs and downloads in a folder of its own, empty at the start,
        /// apart from other runs and from the program's.
        /// </summary>
        [ModuleInitializer]
        internal static void Start()
        {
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
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "data", "server", "seed.json")))
                dir = Path.GetDirectoryName(dir);
            EngineLoop.DataPath = Path.Combine(dir, "data");
            GameDataSheetManager.LoadAll();
        }

        protected ManagerFixture()
        {
            ResetClient();
            server = new GameServerStandIn.Server(Path.Combine(EngineLoop.DataPath, "server", "seed.json"));
            GameServer.AddGameServer(GameServer.curGameServerName, server.Start());
            ChatNetworkMgr.AddChatServer(GameServer.curGameServerName, server.ChatAddress);

            NetworkMgr mgr = NetworkMgr.GetInstance();
            mgr.TryLogin("tester", "secret");
            RunUntil(() => !mgr.isRequestingStatus());
        }

        /// <summary>
        /// What an earlier test left goes, as in a new start of the game: the requests it left in flight
        /// end, the windows it opened close (their Back handlers with them) and the window manager starts anew (its windows load again
        /// from their bundles), its battle is released as leaving it does, a fresh scene drops the
        /// objects it made, and the managers whose state the login keeps or does not bring (heroes with
        /// their team marks, battle teams, guild lists, the battle, the friend picked for it) start anew.
        /// </summary>
        public static void ResetClient()
        {
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            UIMgr.CloseAllWindow();
            UnityEngine.Object.DestroyImmediate(UIMgr.Instance.gameObject);
            ((System.Collections.IList)typeof(GameMgr).GetField("_escapeFuncList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // the battle handles outlive a test: a hero dungeon list it asked is no longer awaited
            ((BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon)).isSendHeroList = false;
            BattleStage stage = BattleMgr.instance.GetCurrentStage();
            if (stage != null)
                stage.Release();
            Application.LoadLevel("test");
            EngineLoop.Frame();
            foreach (Type mgr in new[] { typeof(ActorDataMgr), typeof(BattleTeamMgr), typeof(GuildMgr), typeof(BattleMgr), typeof(FriendDataMgr) })
                mgr.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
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

        protected static void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 5000 && !done(); ++i)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(done());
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
        public void Account_NicknameIsCheckedThenChanged()
        {
            bool? usable = null;
            string changed = null;
            AccountMgr.eventCheckNickName += ok => usable = ok;
            AccountMgr.eventChangedNickName += name => changed = name;

            AccountMgr.Instance.TryCheckNickName("Tester");
            RunUntil(() => usable != null);
            Assert.False(usable);

            AccountMgr.Instance.TryChangeNickName("Renamed", NickNameType.shop, 0);
            RunUntil(() => changed != null);
            Assert.Equal("Renamed", changed);
            Assert.Equal("Renamed", server.seed.account.nickname);
        }

        [Fact]
        public void Currency_ListRefreshesTheTopBar()
        {
            server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gold).value = 777;
            int gold = -1;
            CurrencyMgr.eventChangedCurrency += (type, value) => { if (type == GDE_PriceType.Gold) gold = value; };

            CurrencyMgr.Instance.TryCurrencyList();
            RunUntil(() => gold == 777);
            Assert.Equal(777, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
        }

        [Fact]
        public void Item_ListRefreshesItemCounts()
        {
            server.seed.items.Find(i => i.itemId == 5001).count = 9;
            int count = -1;
            ItemInfoMgr.eventChangedItemInfo += (id, value) => { if (id == 5001) count = value; };

            ItemInfoMgr.Instance.TryItemList();
            RunUntil(() => count == 9);
        }

        [Fact]
        public void Hero_LockThenSaleOfTheOthers()
        {
            ActorData locked = null;
            List<ulong> sold = null;
            ActorDataMgr.eventHerolock += (isLock, data) => locked = isLock ? data : null;
            ActorDataMgr.eventSellHero += list => sold = list;

            ActorDataMgr.Instance.TryHeroLock(1001, true);
            RunUntil(() => locked != null);
            Assert.Equal(1001UL, locked.actorSerialID);
            Assert.True(locked.IsLockActor);

            // A locked hero is kept back by the server; the sold one gives its sell price.
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold), price = ActorDataMgr.Instance.GetActorData(1002).actorScript.SellPrice;
            ActorDataMgr.Instance.TrySellHero(new List<ulong> { 1001, 1002 });
            RunUntil(() => sold != null);
            Assert.Equal(new List<ulong> { 1002 }, sold);
            Assert.Equal(gold + price, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Null(ActorDataMgr.Instance.GetActorData(1002));
            Assert.NotNull(ActorDataMgr.Instance.GetActorData(1001));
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
        public void Lobby_OtherPlayersTeamArrives()
        {
            List<DefHeroDetail> heroes = null;
            LobbyMgr.eventOtherPlayerHero += (uid, list) => heroes = list;

            LobbyMgr.Instance.TryOtherPlayerTeam(10001);
            RunUntil(() => heroes != null);
            Assert.Equal(server.seed.heroes.Count, heroes.Count);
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
