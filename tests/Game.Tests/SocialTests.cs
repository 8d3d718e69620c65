using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// Chat, friends, roulette, other players and nicknames: each job through its window as the game
    /// opens it, the game server stand-in and the chat server stand-in.
    /// </summary>
    public class SocialTests : ManagerFixture
    {
        static T Prefab<T>(string _name) where T : Component
        {
            return Object.Instantiate(Resources.Load<T>("social/" + _name));
        }

        // the toggles a tab bar holds in its prefab
        static void AddTabs(ToggleGroupUI _group, int _count)
        {
            for (int i = 0; i < _count; ++i)
                _group.toggleList.Add(Prefab<ToggleUI>("tab"));
        }

        // the element UIs of each line a chat list or the mini chat shows
        static List<List<ChatElementUI>> ShownElements(Transform _content)
        {
            List<List<ChatElementUI>> lines = new List<List<ChatElementUI>>();
            foreach (Transform line in _content)
            {
                ChatElementGroupUI group = line.GetComponent<ChatElementGroupUI>();
                if (null != group && null != group.chatData)
                    lines.Add(group.transform.Cast<Transform>().Select(e => e.GetComponent<ChatElementUI>()).ToList());
            }
            return lines;
        }

        // the text of each element of each line, joined by |
        static List<string> ShownLines(Transform _content)
        {
            return ShownElements(_content).Select(l => string.Join("|", l.Select(e => null != e.GetText() ? e.GetText().text : ""))).ToList();
        }

        ChatWindow OpenChatWindow()
        {
            RunUntil(() => ChatNetworkMgr.client.IsJoinChatNormal());
            ChatWindow window = (ChatWindow)UIMgr.OpenSubWindow(SubWindowType.chat);
            EngineLoop.Frame();
            return window;
        }

        [Fact]
        public void Chat_LineTypedInTheWindowComesBackIntoItsChannelList()
        {
            ChatWindow window = OpenChatWindow();

            window.chatInputField.text = "hello there";
            window.chatInputField.onEndEdit.Invoke(window.chatInputField.text);
            RunUntil(() => ShownLines(window.chatListUI.contentTransform).Any(l => l.EndsWith("|Tester|hello there")));

            Assert.Equal("", window.chatInputField.text);
            UIMgr.CloseSubWindow(SubWindowType.chat);
        }

        [Fact]
        public void Chat_ChannelPopupMovesToTheTypedChannel()
        {
            ChatWindow window = OpenChatWindow();
            ChatChannelPopup popup = window.ChatChannelPopup;
            popup.Open();

            popup.channelInputField.text = "1000";
            Assert.Equal(popup.invalidPermissionColor, popup.permissionImg.color);
            popup.channelInputField.text = "205";
            Assert.Equal(popup.validPermissionColor, popup.permissionImg.color);
            popup.OnClickEnter();
            RunUntil(() => "205" == window.channelBtnLabel.text);

            Assert.False(popup.gameObject.activeSelf);
            UIMgr.CloseSubWindow(SubWindowType.chat);
        }

        [Fact]
        public void Chat_EventLineLinksItsHeroToTheHeroTooltip()
        {
            ChatWindow window = OpenChatWindow();

            ChatNetworkMgr.client.SendChatNormalEvent(ChatEventMsgType.GetHero, 10011);
            ChatElementUI_Actor link = null;
            RunUntil(() => null != (link = ShownElements(window.chatListUI.contentTransform).SelectMany(l => l).OfType<ChatElementUI_Actor>().FirstOrDefault()));

            Assert.Equal(ChatDataType.NormalNotice, link.chatDataType);
            link.OnPointerDown(null);
            Assert.Equal(10011, SubWindow_ActorInfoTooltip.data.actorScript.ID);
            UIMgr.CloseSubWindow(SubWindowType.actorTooltip);
            UIMgr.CloseSubWindow(SubWindowType.chat);
        }

        [Fact]
        public void MiniChat_ShowsTheNewLineThenCloses()
        {
            RunUntil(() => ChatNetworkMgr.client.IsJoinChatNormal());
            MiniChatUI mini = Prefab<MiniChatUI>("miniChat");

            ChatNetworkMgr.client.SendChatNormal("to everyone");
            RunUntil(() => ShownLines(mini.contentTransform).Any(l => l.EndsWith("|to everyone")));
            RunUntil(() => 0 == ShownLines(mini.contentTransform).Count);

            Object.Destroy(mini.gameObject);
        }

        [Fact]
        public void Friend_RequestToARecommendedPlayerWaitsInTheSentList()
        {
            FriendWindow window = (FriendWindow)UIMgr.OpenWindow(WindowType.friend);
            AddTabs(window.toggleGroup, 3);
            RecommendFriendUI recommend = window.friendAddUI.recommendFriendUI;
            RunUntil(() => !window.friendAddUI.gameObject.activeSelf);
            Assert.Equal("1", window.friendListUI.friendCountText.text);

            window.toggleGroup.SetDefaultToggleIndex(1);
            RunUntil(() => 1 == recommend.scrollContent.itemCount);
            RecommendFriendListItem row = Prefab<RecommendFriendListItem>("recommendItem");
            row.Init(FriendDataMgr.Instance.recommandFriendList[0]);
            row.OnClickRequest();
            WaitFriendRequestUI waiting = window.friendAddUI.waitFriendRequestUI;
            RunUntil(() => 1 == waiting.scrollContent.itemCount);

            Assert.Equal("Neighbour", waiting.scrollContent.GetInstance(0).nameText.text);
            Assert.Equal(0, recommend.scrollContent.itemCount);
            Assert.True(recommend.emptyTextObject.activeSelf);
            UIMgr.CloseWindow(WindowType.friend);
        }

        [Fact]
        public void Friend_AcceptedRequestJoinsTheFriendList()
        {
            FriendWindow window = (FriendWindow)UIMgr.OpenWindow(WindowType.friend);
            AddTabs(window.toggleGroup, 3);
            RunUntil(() => window.friendListUI.gameObject.activeSelf && !window.friendReqUI.gameObject.activeSelf);

            window.toggleGroup.SetDefaultToggleIndex(2);
            FriendRequestedUI requested = window.friendReqUI;
            RunUntil(() => 1 == requested.scrollContent.itemCount);
            Assert.Equal("Lv.5", requested.scrollContent.GetInstance(0).levelText.text);
            MyFriendRequestListItem row = Prefab<MyFriendRequestListItem>("requestItem");
            row.Init(FriendDataMgr.Instance.receiveFriendList[0]);
            row.OnClickAccept();
            RunUntil(() => 0 == requested.scrollContent.itemCount);

            Assert.Equal("2", requested.friendCountText.text);
            Assert.False(requested.acceptTextObj.activeSelf);
            Assert.Contains(FriendDataMgr.Instance.friendList, f => f.nickName == "Asker");
            UIMgr.CloseWindow(WindowType.friend);
        }

        [Fact]
        public void FriendshipPoint_GivenOnceADayToEachFriend()
        {
            server.seed.friends.Add(new DefFriend { friendType = 1, accountUid = 10005, heroId = 10011, level = 3, nickname = "Given", friendPointTime = GameTime.Time });
            FriendDataMgr.Instance.TryFriendList();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            FriendListUI list = Prefab<FriendListUI>("friendList");
            Assert.Equal(2, list.scrollContent.itemCount);
            Assert.True(list.allPresentBtn.interactable);

            list.OnClickAllPresent();
            RunUntil(() => !list.allPresentBtn.interactable);

            FriendData friend = FriendDataMgr.Instance.friendList.Find(f => f.friendId == 10002);
            Assert.False(FriendDataMgr.Instance.IsSendableFriendPoint(friend));
            Assert.Equal(friend.lastFriendPointTime, server.seed.friends.Find(f => f.accountUid == 10002).friendPointTime);
            Assert.All(Enumerable.Range(0, 2), i => Assert.False(list.scrollContent.GetInstance(i).presentBtn.interactable));
            Object.Destroy(list.gameObject);
        }

        [Fact]
        public void Roulette_SpinStopsOnASheetRewardAndMovesTheFreeSpinOn()
        {
            for (int id = 0; id < 8; ++id)
                GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GiftMachineMgr>().DataList[id] = new GDS_GiftMachine { ID = id, RewardType = GDE_RewardType.Gold, RewardValue = 100 + id, RewardCount = 1 };
            RouletteWindow window = (RouletteWindow)UIMgr.OpenWindow(WindowType.roulette);
            for (int i = 0; i < 8; ++i)
                window.rouletteRewardItemList.Add(Prefab<RewardItem>("rewardItem"));
            RunUntil(() => !window.payButton.activeSelf && !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.True(window.freeButton.activeSelf);

            window.OnClickFree();
            RunUntil(() => window.IsRolling);
            Assert.True(window.payButton.activeSelf);
            Assert.StartsWith("23:59:", window.roulette_FreeCostTime.text);
            SubWindow result = UIMgr.Instance.GetSubWindow(SubWindowType.rouletteResultPopup);
            RunUntil(() => result.gameObject.activeSelf);

            Assert.InRange(SubWindow_RouletteResult.data.rewardValue, 100, 107);
            result.CloseWindow();
            RunUntil(() => !window.IsRolling);
            UIMgr.CloseWindow(WindowType.roulette);
        }

        [Fact]
        public void OtherPlayer_InfoThenLobbyVisitShowsTheirTeam()
        {
            FriendDataMgr.Instance.TryFriendList();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());

            SubWindow_User.InitUser(10002, "Friend :", "Others", 8, 10021, 1);
            SubWindow_User user = (SubWindow_User)UIMgr.OpenSubWindow(SubWindowType.user);
            EngineLoop.Frame();
            Assert.Equal("Lv.8 Friend", user.accountText.text);
            Assert.False(user.friendReqButton.interactable);

            user.OnClickOtherPlayer();
            OtherPlayerLobbyWindow visit = (OtherPlayerLobbyWindow)UIMgr.OpenWindow(WindowType.otherPlayerLobby);
            RunUntil(() => "Friend" == visit.nickName.text);

            Assert.Equal("Lv.8", visit.accountLevel.text);
            Assert.Equal(NetState.OtherPlayerLobby, NetworkMgr.GetInstance().CurrentState);
            Assert.Equal(new[] { 10021, 10011 }, LobbyMgr.Instance.otherPlayerLobbyData.actorTeamList.Select(a => a.actorID));
            Assert.False(user.gameObject.activeSelf);

            UIMgr.CloseWindow(WindowType.otherPlayerLobby);
            Assert.Equal(NetState.Lobby, NetworkMgr.GetInstance().CurrentState);
        }

        /// <summary>
        /// Nothing in the code opens the other player's hero window: the test opens it, links its
        /// list to it as the prefab does, and asks for the friend's team as the visit does.
        /// </summary>
        [Fact]
        public void OtherPlayerActor_TheTeamReplyListsTheirHeroesAndShowsTheFirst()
        {
            OtherPlayerActorWindow window = (OtherPlayerActorWindow)UIMgr.OpenWindow(WindowType.otherPlayerActor);
            RunUntil(() => window.isVisible);
            window.actorListUI.otherPlayerWindow = window;

            LobbyMgr.Instance.TryOtherPlayerTeam(10002);
            RunUntil(() => 2 == window.actorListUI.scrollContent.itemCount);

            Assert.Equal(10002ul, window.actorListUI.curAccountSerial);
            Assert.False(string.IsNullOrEmpty(window.heroInfoUI.combatPowerText.text));
            UIMgr.CloseWindow(WindowType.otherPlayerActor);
        }

        [Fact]
        public void NickName_NewAccountIsCreatedUnderTheCheckedName()
        {
            server.seed.account.nickname = "";
            NetworkMgr.GetInstance().TryLogin("newcomer", "secret");
            RunUntil(() => NetState.AccountRegister == NetworkMgr.GetInstance().CurrentState);
            CreateNickNameWindow window = (CreateNickNameWindow)UIMgr.OpenWindow(WindowType.createNickName);

            window.inputNickName.text = "Newcomer";
            window.OnClickCreate();
            RunUntil(() => NetState.Lobby == NetworkMgr.GetInstance().CurrentState);

            Assert.Equal("Newcomer", AccountMgr.Instance.nickName);
            Assert.False(window.gameObject.activeSelf);
        }
    }
}
