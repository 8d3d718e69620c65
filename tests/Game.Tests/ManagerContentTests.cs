using System;
using System.Collections.Generic;
using Xunit;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// The managers of goods, social and content windows: each request comes back as the event its
    /// windows listen to.
    /// </summary>
    public class ManagerContentTests : ManagerFixture
    {
        [Fact]
        public void Rune_ListReplacesTheInventory()
        {
            // Starts at -1 so that even an empty list has to arrive through the event before the
            // wait ends.
            int count = -1;
            RuneDataMgr.eventChangeRune += value => count = value;

            RuneDataMgr.Instance.TryRuneList();
            RunUntil(() => count == server.seed.runes.Count);
        }

        [Fact]
        public void Accessory_ListReplacesTheInventory()
        {
            int count = -1;
            AccessoryDataMgr.eventChangeAccessory += value => count = value;

            AccessoryDataMgr.Instance.TryAccessoryList();
            RunUntil(() => count == server.seed.accessories.Count);
        }

        [Fact]
        public void Friend_ListArrives()
        {
            bool changed = false;
            FriendDataMgr.eventChangedFriendList += () => changed = true;

            FriendDataMgr.Instance.TryFriendList();
            RunUntil(() => changed);
            Assert.Equal(server.seed.friends[0].nickname, FriendDataMgr.Instance.friendList[0].nickName);
        }

        [Fact]
        public void GuildWar_RegistrationUpdatesTheSeason()
        {
            GWarSeasonUpdate? updated = null;
            GuildWarMgr.eventUpdatedSeasonInfo += type => updated = type;

            // Asks for the opposite of the current registration, so the request is a change either
            // way.
            GuildWarMgr.Instance.TryGWarRegister(!GuildWarMgr.Instance.seasonInfo.isRegister);
            RunUntil(() => updated == GWarSeasonUpdate.Register);
        }

        [Fact]
        public void Adventure_LastPlayedMapIsSelected()
        {
            bool selected = false;
            AdventureDataMgr.eventSelectedMap += () => selected = true;

            AdventureDataMgr.Instance.TryScenarioInfo();
            RunUntil(() => selected);
            // The map the server names as last played is the one selected.
            Assert.Equal(server.seed.lastMapId, AdventureDataMgr.Instance.lastMapId);
            Assert.True(AdventureDataMgr.Instance.IsClearMap(server.seed.clearMapIds[0]));
        }

        [Fact]
        public void EndlessTower_RankingArrives()
        {
            List<EndlessTowerRankingListData> ranks = null;
            EndlessTowerDataMgr.eventTopRankingList += list => ranks = list;

            EndlessTowerDataMgr.Instance.TryEndlessTowerRankList();
            RunUntil(() => ranks != null);
            // This is the Normal difficulty's first rank; its endlessTowerId is read as the clear
            // floor.
            Assert.Equal(server.seed.endlessTowerRanks[(int)GDE_DifficultyType.Normal][0].endlessTowerId, ranks[0].clearFloor);
        }

        [Fact]
        public void RewardCollection_FromTheLobbyShowsItsGiftsAndTheHeroPiecePanelFollowsTheReward()
        {
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "CollectionEvent");
            subwindowRewardCollection window = UnityEngine.Object.FindObjectOfType<subwindowRewardCollection>();
            // One frame so the window fills its panels before they are read.
            UnityEngine.EngineLoop.Frame();
            // the beginner attendance (2 of 7 days) is not through; the collection event's gift as its reward stands
            Assert.False(window.BeginerGiftReward.giftClear.Clear.activeSelf);
            // The season gift shows as available only while its reward has not been taken.
            Assert.Equal(!WebMissionDataMgr.Instance.isReward, window.BeginerGiftReward.SeasonGift.giftAvailable.activeSelf);
            zemerEventReward.actorPieceEventUI ui = window.ZemerEventReward.actorPieceEventUi;

            // Mission 1's reward clears the hero piece check and the have-reward mark.
            WebMissionDataMgr.Instance.TryWebMissionReward(1);
            RunUntil(() => !ui.actorpieceCheck.activeSelf);
            Assert.False(ui.actorPieceHaveRewardItem.activeSelf);
        }

        [Fact]
        public void SuccessRank_RankingArrives()
        {
            bool changed = false;
            SuccessRankMgr.eventChangedRankData += () => changed = true;

            SuccessRankMgr.Instance.TrySuccessRank(1, GDE_MapType.Scenario, 0);
            RunUntil(() => changed);
        }
    }
}
