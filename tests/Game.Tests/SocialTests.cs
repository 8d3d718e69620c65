using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// Chat, friends, roulette, other players and nicknames: each job through its window as the game
    /// opens it, the game server stand-in and the chat server stand-in.
    /// </summary>
    public class SocialTests : ManagerFixture
    {
        // the element UIs of each line a chat list or the mini chat shows
        static List<List<ChatElementUI>> ShownElements(Transform _content)
        {
            // Children with no group or no chat data are not counted as lines.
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
            // An element with no text gives an empty field, so every element keeps its place in
            // the joined string.
            return ShownElements(_content).Select(l => string.Join("|", l.Select(e => null != e.GetText() ? e.GetText().text : ""))).ToList();
        }

        // the chat window from the lobby's mini chat
        ChatWindow OpenChatWindow()
        {
            // Waits until the account's client has joined the normal chat.
            RunUntil(() => ChatNetworkMgr.client.IsJoinChatNormal());
            EnterLobby();
            Touch(Object.FindObjectOfType<LobbyUI>(), "MiniChat");
            ChatWindow window = Object.FindObjectOfType<ChatWindow>();
            // One frame so the window shows its lines before it is used.
            EngineLoop.Frame();
            return window;
        }

        [Fact]
        public void Chat_LineTypedInTheWindowComesBackIntoItsChannelList()
        {
            ChatWindow window = OpenChatWindow();

            window.chatInputField.text = "hello there";
            // Ending the edit sends the line; it shows only once the server returns it.
            window.chatInputField.onEndEdit.Invoke(window.chatInputField.text);
            // The first elements of a line vary, so only the tail with the nickname and the text
            // is matched.
            RunUntil(() => ShownLines(window.chatListUI.contentTransform).Any(l => l.EndsWith("|Tester|hello there")));

            // The field is emptied once the line is sent.
            Assert.Equal("", window.chatInputField.text);
            UIMgr.CloseSubWindow(SubWindowType.chat);
        }

        [Fact]
        public void Chat_ChannelPopupMovesToTheTypedChannelWhereALineComesBack()
        {
            ChatWindow window = OpenChatWindow();
            ChatChannelPopup popup = window.ChatChannelPopup;
            Touch(window, "Channel");

            // Setting the text alone recolours the permission image: 1000 is refused and 205 is
            // allowed.
            popup.channelInputField.text = "1000";
            Assert.Equal(popup.invalidPermissionColor, popup.permissionImg.color);
            popup.channelInputField.text = "205";
            Assert.Equal(popup.validPermissionColor, popup.permissionImg.color);
            Touch(window, "ChannelPopup/Enter");
            // The channel button shows the new channel once the move is answered.
            RunUntil(() => "205" == window.channelBtnLabel.text);

            // a line typed on the new channel comes back into it
            window.chatInputField.text = "on 205";
            window.chatInputField.onEndEdit.Invoke(window.chatInputField.text);
            RunUntil(() => ShownLines(window.chatListUI.contentTransform).Any(l => l.EndsWith("|Tester|on 205")));

            // Entering the channel closes the popup.
            Assert.False(popup.gameObject.activeSelf);
            UIMgr.CloseSubWindow(SubWindowType.chat);
        }

        [Fact]
        public void MiniChat_ShowsTheNewLineThenCloses()
        {
            RunUntil(() => ChatNetworkMgr.client.IsJoinChatNormal());
            EnterLobby();
            MiniChatUI mini = Object.FindObjectOfType<MiniChatUI>();

            ChatNetworkMgr.client.SendChatNormal("to everyone");
            // The mini chat shows the new line and then clears it, and both waits have to pass.
            RunUntil(() => ShownLines(mini.contentTransform).Any(l => l.EndsWith("|to everyone")));
            RunUntil(() => 0 == ShownLines(mini.contentTransform).Count);
        }

        // the friend window from the lobby's friend button, on its list tab once the friends have come
        internal static FriendWindow OpenFriends()
        {
            EnterLobby();
            Touch(Object.FindObjectOfType<LobbyUI>(), "Friend");
            FriendWindow window = Object.FindObjectOfType<FriendWindow>();
            // Waits until the list page shows and the add page is hidden.
            RunUntil(() => window.friendListUI.gameObject.activeSelf && !window.friendAddUI.gameObject.activeSelf);
            return window;
        }

        [Fact]
        public void Friend_RequestToARecommendedPlayerWaitsInTheSentList()
        {
            FriendWindow window = OpenFriends();
            // The seed holds one friend.
            Assert.Equal("1", window.friendListUI.friendCountText.text);

            Touch(window, "Tabs/Add");
            RecommendFriendUI recommendUI = window.transform.Find("Add/Recommend").GetComponent<RecommendFriendUI>();
            // Only one recommend panel exists, so the one found under the window is the one in
            // use.
            Assert.Same(recommendUI, Assert.Single(Object.FindObjectsOfType<RecommendFriendUI>()));
            ScrollContent_FriendInfo recommend = recommendUI.scrollContent;
            RunUntil(() => 1 == recommend.itemCount);
            Touch(recommend.GetInstance(0), "Request");
            ScrollContent_FriendInfo waiting = window.transform.Find("Add/Wait").GetComponent<WaitFriendRequestUI>().scrollContent;
            RunUntil(() => 1 == waiting.itemCount);

            Assert.Equal("Neighbour", waiting.GetInstance(0).nameText.text);
            // The requested player leaves the recommend list, and the empty text shows.
            Assert.Equal(0, recommend.itemCount);
            Assert.True(recommendUI.emptyTextObject.activeSelf);
        }

        [Fact]
        public void Friend_RequestByATypedNameWaitsInTheSentList()
        {
            FriendWindow window = OpenFriends();
            Touch(window, "Tabs/Add");
            RecommendFriendUI recommend = window.transform.Find("Add/Recommend").GetComponent<RecommendFriendUI>();
            RunUntil(() => 1 == recommend.scrollContent.itemCount);

            window.transform.Find("Add/Recommend/Name").GetComponent<InputField>().text = "Neighbour";
            Touch(window, "Add/Recommend/Request");
            ScrollContent_FriendInfo waiting = window.transform.Find("Add/Wait").GetComponent<WaitFriendRequestUI>().scrollContent;
            RunUntil(() => 1 == waiting.itemCount);
            Assert.Equal("Neighbour", waiting.GetInstance(0).nameText.text);
            // The server keeps the sent request under the typed name.
            Assert.Contains(server.seed.sendFriends, f => f.nickname == "Neighbour");
        }

        [Fact]
        public void Friend_RequestsAcceptedJoinTheListAndRefusedLeave()
        {
            // Stranger joins the seed's requests behind Asker, who is the first row at level 5.
            // The first row is accepted and the second refused.
            server.seed.receiveFriends.Add(new DefFriend { friendType = 1, accountUid = 10007, heroId = 10011, level = 2, nickname = "Stranger" });
            FriendWindow window = OpenFriends();
            Touch(window, "Tabs/Requested");
            ScrollContent_FriendInfo requested = window.friendReqUI.scrollContent;
            RunUntil(() => 2 == requested.itemCount);
            Assert.Equal("Lv.5", requested.GetInstance(0).levelText.text);

            Touch(requested.GetInstance(0), "Accept");
            RunUntil(() => 1 == requested.itemCount);
            Touch(requested.GetInstance(0), "Refuse");
            RunUntil(() => 0 == requested.itemCount);

            // There are two friends now: the seeded one and Asker.
            Assert.Equal("2", window.friendReqUI.friendCountText.text);
            Assert.Contains(FriendDataMgr.Instance.friendList, f => f.nickName == "Asker");
            Assert.DoesNotContain(FriendDataMgr.Instance.friendList, f => f.nickName == "Stranger");
            // Both answered requests are gone from the server.
            Assert.Empty(server.seed.receiveFriends);
        }

        [Fact]
        public void FriendshipPoint_GivenOnceADayToEachFriend()
        {
            // Given has already had a point today, so only friend 10002 can still get one, and
            // that keeps the all-present button on.
            server.seed.friends.Add(new DefFriend { friendType = 1, accountUid = 10005, heroId = 10011, level = 3, nickname = "Given", friendPointTime = GameTime.Time });
            FriendWindow window = OpenFriends();
            FriendListUI list = window.friendListUI;
            Assert.Equal(2, list.scrollContent.itemCount);
            Assert.True(list.allPresentBtn.interactable);

            Touch(window, "List/AllPresent");
            RunUntil(() => !list.allPresentBtn.interactable);

            FriendData friend = FriendDataMgr.Instance.friendList.Find(f => f.friendId == 10002);
            Assert.False(FriendDataMgr.Instance.IsSendableFriendPoint(friend));
            // The time the client records is the one the server stored.
            Assert.Equal(friend.lastFriendPointTime, server.seed.friends.Find(f => f.accountUid == 10002).friendPointTime);
            // Both rows' present buttons are off afterwards.
            Assert.All(Enumerable.Range(0, 2), i => Assert.False(list.scrollContent.GetInstance(i).presentBtn.interactable));
        }

        [Fact]
        public void Roulette_FreeSpinFromTheLobbyPaysTheRewardItStopsOn()
        {
            EnterLobby();
            LobbyUI lobby = Object.FindObjectOfType<LobbyUI>();
            Touch(lobby, "Roulette");
            RouletteWindow window = Object.FindObjectOfType<RouletteWindow>();
            // Waits for the free state, with no request in flight, before the spin.
            RunUntil(() => !window.payButton.activeSelf && !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.True(window.freeButton.activeSelf);
            SubWindow result = UIMgr.Instance.GetSubWindow(SubWindowType.rouletteResultPopup);
            // what the client holds of a gift machine row's reward: its item's count, its currency or its stamina
            int Held(GDS_ClientDefine.GDS_GiftMachine _row) => GDE_RewardType.Item == _row.RewardType ? ItemInfoMgr.Instance.GetItemCount(_row.RewardValue)
                : GDE_RewardType.Stamina == _row.RewardType ? AccountMgr.Instance.stamina
                : CurrencyMgr.Instance.GetCurrency(System.Enum.Parse<GDE_PriceType>(_row.RewardType.ToString()));
            int stop = -1;
            System.Action<int> onStop = _index => stop = _index;
            // The stop index comes from the event and is used as the gift machine row's ID.
            RouletteDataMgr.eventRollingStop += onStop;
            try
            {
                // the free spin: wherever the stand-in's wheel stops, the pop-up shows the slot its answer names (that gift
                // machine row) with its amount (an item's count, a currency's or stamina's value), and the client holds that
                // reward, the lobby's top bar the stamina
                Dictionary<int, int> held = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GiftMachineMgr>().DataList.Values.ToDictionary(row => row.ID, Held);
                Touch(window, "Free");
                RunUntil(() => result.gameObject.activeSelf);
                GDS_ClientDefine.GDS_GiftMachine row = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_GiftMachine>(stop);
                Assert.Equal((row.RewardType, row.RewardValue, row.RewardCount), (SubWindow_RouletteResult.data.rewardType, SubWindow_RouletteResult.data.rewardValue, SubWindow_RouletteResult.data.rewardCount));
                RewardItem shown = ((SubWindow_RouletteResult)result).rewardItem;
                // An item shows its count; other rewards show their value, formatted.
                Assert.Equal(GDE_RewardType.Item == row.RewardType ? row.RewardCount.ToString() : Helper_Account.ConvertGoodsNumber(row.RewardValue),
                    (GDE_RewardType.Item == row.RewardType ? shown.itemSlot.countText : shown.rewardImage.rewardText).text);
                // An item adds RewardCount to what is held; a currency or stamina adds
                // RewardValue.
                Assert.Equal(held[stop] + (GDE_RewardType.Item == row.RewardType ? row.RewardCount : row.RewardValue), Held(row));
                Assert.StartsWith(AccountMgr.Instance.stamina + "/", lobby.GetComponentInChildren<LobbyUI_Stamina>().valueText.text);
                Touch(result, "Ok");
                RunUntil(() => !window.IsRolling);
            }
            finally
            {
                // Removed in finally, so a failed assert does not leave the handler on the static
                // event.
                RouletteDataMgr.eventRollingStop -= onStop;
            }
            // the free spin made the next one free a day later
            Assert.StartsWith("23:59:", window.roulette_FreeCostTime.text);
        }

        // the player window as the name on a chat line opens it: the player says a line on a chat client of their own
        SubWindow_User OpenUser(ulong _uid, string _name, int _level, int _hero_id)
        {
            ChatWindow window = OpenChatWindow();
            ChatClient other = new ChatClient();
            // Only the profile callback does anything here: it fills in the name, level and hero
            // that the other client sends.
            other.Initialize(_ => { }, (_type, _join, _lang, _cid) => { }, _ => { }, (_error, _protocol) => { }, profile => { profile.nick = _name; profile.level = _level; profile.heroId = _hero_id; });
            other.SetAddress(server.ChatAddress);
            // The other client uses the same chat language as the account.
            string language = DataStorage.Option_ChatLanguage.useChatLanguage.ToString();
            other.SetClientInfo(_uid, 0, GameServer.countryCode, language);
            // on the channel the account's chat is on
            other.SendChannelMove((ulong)ChatDataMgr.Instance.channelID, language);
            other.Connect();
            // Nothing else drives this client, so its Update is called on each wait step.
            RunUntil(() => { other.Update(); return other.IsJoinChatNormal(); });
            other.SendChatNormal("hello");
            ChatElementUI_User name = null;
            // The line is found through the user element whose account ID is the other player's
            // uid.
            RunUntil(() => null != (name = ShownElements(window.chatListUI.contentTransform).SelectMany(l => l).OfType<ChatElementUI_User>().FirstOrDefault(e => _uid == ((ChatElement_User)e.chatElement).accountID)));
            // Disconnected once its line shows; the player window opens from the line.
            other.Disconnect();

            Touch(name.gameObject);
            SubWindow_User user = (SubWindow_User)UIMgr.Instance.GetSubWindow(SubWindowType.user);
            // One frame so the window fills before it is read.
            EngineLoop.Frame();
            return user;
        }

        [Fact]
        public void OtherPlayer_VisitedLobbyShowsTheirTeamAndItsHeroesList()
        {
            SubWindow_User user = OpenUser(10002, "Friend", 8, 10021);
            Assert.Equal("Lv.8 Friend", user.accountText.text);

            Touch(user, "Visit");
            OtherPlayerLobbyWindow visit = Object.FindObjectOfType<OtherPlayerLobbyWindow>();
            RunUntil(() => "Friend" == visit.nickName.text);
            Assert.Equal(NetState.OtherPlayerLobby, NetworkMgr.GetInstance().CurrentState);
            // The chat profile's hero, 10021, comes first, then 10011.
            Assert.Equal(new[] { 10021, 10011 }, LobbyMgr.Instance.otherPlayerLobbyData.actorTeamList.Select(a => a.actorID));

            Touch(visit, "Heroes");
            OtherPlayerActorWindow heroes = Object.FindObjectOfType<OtherPlayerActorWindow>();
            RunUntil(() => 2 == heroes.actorListUI.scrollContent.itemCount);
            // The hero list belongs to the visited account.
            Assert.Equal(10002ul, heroes.actorListUI.curAccountSerial);

            // a touched card is the hero shown: its name, level and skills
            ScrollContent_ActorCardSlotUI cards = heroes.actorListUI.scrollContent;
            Touch(cards.GetInstance(1).gameObject);
            // Only the touched card is marked as selected.
            Assert.True(cards.GetInstance(1).selectImage.activeSelf);
            Assert.False(cards.GetInstance(0).selectImage.activeSelf);
            Assert.Equal(LocalizeMgr.GetLocalizeString(cards.GetInstance(1).slotData.actorScript.InName), heroes.viewUI.defaultNameType.heroName.localizeTarget.text);
            Assert.Equal("Lv.8/60", heroes.heroInfoUI.levelText.localizeTarget.text);
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_auto"), heroes.viewUI.transform.Find("Skills/0/Type").GetComponent<UnityEngine.UI.Text>().text);
        }

        [Fact]
        public void OtherPlayer_FriendRequestTurnsItsButtonOff()
        {
            SubWindow_User user = OpenUser(10004, "Neighbour", 11, 10031);
            Assert.True(user.friendReqButton.interactable);

            Touch(user, "FriendRequest");
            RunUntil(() => !user.friendReqButton.interactable);
        }

        [Fact]
        public void NickName_NewAccountIsCreatedUnderTheCheckedName()
        {
            // the login window as the start opens it, touched to start: the server knows no account under this login
            server.seed.account.nickname = "";
            LoginWindow login = (LoginWindow)UIMgr.OpenWindow(WindowType.loginWindow);
            RunUntil(() => login.isVisible);
            Touch(login.gameObject);
            RunUntil(() => NetState.AccountRegister == NetworkMgr.GetInstance().CurrentState);
            MainWindow window = UIMgr.Instance.GetMainWindow(WindowType.createNickName);
            RunUntil(() => window.isVisible);

            // a blank name is not sent (the code shows no message for it)
            Touch(window, "Create");
            // Nothing was sent for the blank name.
            Assert.False(NetworkMgr.GetInstance().isRequestingStatus());
            ((CreateNickNameWindow)window).inputNickName.text = "Newcomer";
            Touch(window, "Create");
            // The lobby shows once the register and the account login have gone through.
            RunUntil(() => Object.FindObjectOfType<LobbyUI>() != null);

            Assert.Equal("Newcomer", AccountMgr.Instance.nickName);
            // The nickname window closes on success.
            Assert.False(window.gameObject.activeSelf);
        }
    }
}
