using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static Game.Tests.ManagerFixture;

namespace Game.Tests
{
    using UnityEngine;
    using POLNet;
    using ProtoDefine.GameProtocol;

    /// <summary>
    /// NetworkMgr and the chat client against the game server stand-in on loopback.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        readonly GameServerStandIn.Server server;
        readonly List<string> received = new List<string>();

        public NetworkTests()
        {
            // The sheets are loaded once per process, and the flag keeps later constructors from
            // loading them again.
            if (!GameDataSheetManager.isLoaded)
                GameDataSheetManager.LoadAll();
            // The client is reset before the server starts, so no state from an earlier test meets
            // it.
            ManagerFixture.ResetClient();
            server = new GameServerStandIn.Server(Path.Combine(TestRun.DataPath, "server", "seed.json"));
            // The server's address is registered under the current server name, which is where
            // NetworkMgr connects.
            GameServer.AddGameServer(GameServer.curGameServerName, server.Start());
            ChatNetworkMgr.AddChatServer(GameServer.curGameServerName, server.ChatAddress);
            // This event is static: Dispose takes the handler off, or later tests would still
            // write into this instance's list.
            NetworkMgr.eventRecvPacket += OnRecvPacket;
        }

        public void Dispose()
        {
            NetworkMgr.eventRecvPacket -= OnRecvPacket;
            server.Stop();
        }

        void OnRecvPacket(ProtoDefine.GameProtocol.Protocol protocol, int error)
        {
            received.Add(protocol + ":" + error);
        }

        // The equipment, the shop's purchase state, the attendance, the contents on/off and the player's
        // state in the modes are asked for after the account login.
        static readonly string[] afterLogin = { "RUNE_LIST_ACK:0", "ACCESSORY_LIST_ACK:0", "SHOP_LIMIT_LIST_ACK:0", "ATTENDANCE_INFO_ACK:0", "CONTENTS_ON_OFF_ACK:0", "GUILD_INFO_ACK:0", "USER_STATE_ACK:0", "SCENARIO_INFO_ACK:0" };

        [Fact]
        public void Login_ReachesLobbyThroughEachStep()
        {
            NetworkMgr mgr = NetworkMgr.GetInstance();

            Assert.True(mgr.TryLogin("tester", "secret"));
            RunUntil(() => !mgr.isRequestingStatus());

            Assert.Equal(NetState.Lobby, mgr.CurrentState);
            // Assert.Equal compares the sequences in order, so the order of the answers is part of
            // the test.
            Assert.Equal(new[] { "LOGIN_ACK:0", "ACCOUNT_LOGIN_ACK:0" }.Concat(afterLogin), received);
        }

        [Fact]
        public void Login_NewAccountRegistersBeforeTheLobby()
        {
            NetworkMgr mgr = NetworkMgr.GetInstance();
            // An empty nickname makes the server treat the login as a new account.
            server.seed.account.nickname = "";

            mgr.TryLogin("newcomer", "secret");
            RunUntil(() => !mgr.isRequestingStatus());
            Assert.Equal(NetState.AccountRegister, mgr.CurrentState);

            Assert.True(mgr.TryAccountRegister("Newcomer"));
            RunUntil(() => !mgr.isRequestingStatus());

            Assert.Equal(NetState.Lobby, mgr.CurrentState);
            Assert.Equal("Newcomer", server.seed.account.nickname);
            Assert.Equal(new[] { "LOGIN_ACK:0", "ACCOUNT_REGISTER_ACK:0", "ACCOUNT_LOGIN_ACK:0" }.Concat(afterLogin), received);
        }

        [Fact]
        public void Login_UnreachableServerEndsTheSequence()
        {
            NetworkMgr mgr = NetworkMgr.GetInstance();
            // With the server stopped, the login times out. Only LOGIN_ACK comes back, carrying
            // that error, and the state stays at AccountLogin.
            server.Stop();

            mgr.TryLogin("tester", "secret");
            RunUntil(() => !mgr.isRequestingStatus());

            Assert.Equal(NetState.AccountLogin, mgr.CurrentState);
            Assert.Equal(new[] { "LOGIN_ACK:" + (int)ProtoNet.ProtoResult.RequestTimeout }, received);
        }

        [Fact]
        public void Request_OutsideTheStateAllowListIsRefused()
        {
            NetworkMgr mgr = NetworkMgr.GetInstance();
            // a request an earlier test left in flight ends (its answer is not this test's)
            RunUntil(() => !mgr.isRequestingStatus());
            // Cleared so that only this test's answers are compared.
            received.Clear();
            // The AccountLogin state does not allow the PVP match list: Request returns false and
            // nothing is sent.
            mgr.ChangeState(NetworkFSM_AccountLogin.Instance);

            Assert.False(mgr.Request(new C2S_PVPMatchList()));
            Assert.False(mgr.isRequestingStatus());

            mgr.ChangeState(NetworkFSM_Lobby.Instance);
            Assert.True(mgr.Request(new C2S_PVPMatchList()));
            RunUntil(() => !mgr.isRequestingStatus());
            Assert.Equal(new[] { "PVP_MATCH_LIST_ACK:0" }, received);
        }
    }
}
