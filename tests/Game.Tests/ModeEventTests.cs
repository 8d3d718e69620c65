using System.Collections.Generic;
using ProtoDefine.GameProtocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The dungeon events windows listen to, raised where their state changes: the friends' hero
    /// dungeon picked in its window, the lobby moved to the hero dungeon, the special dungeons'
    /// rotation and the ancient god raid's open group the server sends after the login.
    /// </summary>
    public class ModeEventTests : ManagerFixture
    {
        [Fact]
        public void HeroDungeon_FriendsDungeonsArriveAndThePickedOneShowsItsMaps()
        {
            // the friends' hero dungeons the special dungeon window asked as it opened, listed in the hero dungeon window
            BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
            SubWidow_HeroDungeon sub = ModeTests.OpenHeroDungeonWindow(ModeTests.OpenSpecialDungeonWindow());
            DefHeroDungeon friend = server.seed.heroDungeons[0];
            Assert.Equal(server.seed.heroDungeons.Count, sub.heroList.scrollContent.itemCount);

            // picking the dungeon shows its maps
            Touch(sub.heroList.scrollContent.GetInstance(0).gameObject);
            Assert.Equal(friend.accountUid, handle.selectedDungeonData.ulFriendID);
            Assert.Equal(1, sub.GetComponentInChildren<HeroDungeonMapList>().scrollContent.itemCount);

            // the list asked again redraws the window's list; picking again replaces the maps, it does not add them twice
            handle.FindFriendHeroDungeon(AccountMgr.Instance.accountUid);
            RunUntil(() => !handle.isSendHeroList);
            Touch(sub.heroList.scrollContent.GetInstance(0).gameObject);
            Assert.Equal(1, sub.GetComponentInChildren<HeroDungeonMapList>().scrollContent.itemCount);
        }

        [Fact]
        public void HeroDungeon_LobbyIconMovesTheLobbyToItsRightEnd()
        {
            Lobby lobby = EnterLobby();
            RunUntil(() => null != lobby.LobbyEnv);
            LobbyUI ui = Object.FindObjectOfType<LobbyUI>();
            float centre = lobby.lobbyCamera.curTransform.position.x;
            Touch(ui, "HeroDungeon");
            RunUntil(() => lobby.LobbyEnv.rightBottomTransform.position.x == lobby.lobbyCamera.curTransform.position.x);

            // the lobby UI stands at the right view with it: only the back arrow, which brings both to the centre
            Assert.False(ui.lobbyViewRightButton.gameObject.activeSelf);
            Touch(ui, "ViewLeft");
            RunUntil(() => centre == lobby.lobbyCamera.curTransform.position.x);
            Assert.True(ui.lobbyViewLeftButton.gameObject.activeSelf);
            Assert.True(ui.lobbyViewRightButton.gameObject.activeSelf);
        }

        [Fact]
        public void SpecialDungeon_RotationFromTheServerFillsTheDungeonList()
        {
            // the rotation the login brought: its groups with the end times sent beside it
            BattleHandle_SpecialDungeon handle = (BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon);
            Assert.Equal(server.seed.specialDungeonRotation, handle.curRotationID);
            Assert.Equal(-1, handle.GetFirstDungeonData(server.seed.specialDungeonExpires[0].dungeonId).lEndTime);

            // a new rotation rebuilds the open list of the special dungeon window
            GameDataSheetManager.GetReader<GDS_ClientReader.GDS_SpecialDungeonRotationMgr>().DataList[9501] = new GDS_ClientDefine.GDS_SpecialDungeonRotation { ID = 9501, Dungeon1 = 2 };
            SpecialDungeonWindow window = ModeTests.OpenSpecialDungeonWindow();
            server.seed.specialDungeonRotation = 9501;
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => 9501 == handle.curRotationID);

            Assert.Equal(2, window.dungeonList.GetRaidDataList[0].iGroupID);
            Assert.True(window.dungeonList.listSpecialItem[0].gameObject.activeSelf);
        }

        [Fact]
        public void AncientGodRaid_OpenGroupFromTheServerShowsInTheSpecialDungeonListWithItsMaps()
        {
            BattleHandle_AncientGodRaid handle = (BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid);
            SpecialDungeonWindow window = ModeTests.OpenSpecialDungeonWindow();

            // the list holds the raid's group the login's user state opened
            DungeonData raid = window.dungeonList.GetRaidDataList.Find(data => SpeciaDungeonListItemType.special == data.eListType);
            Assert.Equal(server.seed.ancientGodRaid.groupId, raid.iGroupID);
            Assert.Equal(server.seed.ancientGodRaid.endTime, raid.lEndTime);
            int index = window.dungeonList.GetRaidDataList.IndexOf(raid);
            Assert.True(window.dungeonList.listSpecialItem[index].gameObject.activeSelf);

            // picking it shows its maps, one per difficulty
            Touch(window, "List/Item" + index);
            Assert.Same(raid, handle.selectDugeonGroup);
            Assert.Equal(3, window.dungeonMapList.scrollContent.itemCount);
        }
    }
}
