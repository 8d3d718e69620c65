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
            server.seed.recommandFriends.Add(new DefFriend { friendType = 1, accountUid = 10003, heroId = 10011, level = 5, nickname = "Stranger" });
            FriendWindow window = (FriendWindow)UIMgr.OpenWindow(WindowType.friend);
            AddTabs(window.toggleGroup, 3);
            RecommendFriendUI recommend = window.friendAddUI.recommendFriendUI;
            recommend.scrollContent.itemPrefab = Prefab<RecommendFriendListItem>("recommendItem").gameObject;
            RunUntil(() => !window.friendAddUI.gameObject.activeSelf);
            Assert.Equal("1", window.friendListUI.friendCountText.text);

            window.toggleGroup.SetDefaultToggleIndex(1);
            RunUntil(() => 1 == recommend.scrollContent.itemCount);
            ((RecommendFriendListItem)recommend.scrollContent.GetInstance(0)).OnClickRequest();
            WaitFriendRequestUI waiting = window.friendAddUI.waitFriendRequestUI;
            RunUntil(() => 1 == waiting.scrollContent.itemCount);

            Assert.Equal("Stranger", waiting.scrollContent.GetInstance(0).nameText.text);
            Assert.Equal(0, recommend.scrollContent.itemCount);
            Assert.True(recommend.emptyTextObject.activeSelf);
            UIMgr.CloseWindow(WindowType.friend);
        }
    }
}
