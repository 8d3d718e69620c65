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
        static T MakeInactive<T>(string _name) where T : Component
        {
            GameObject go = new GameObject(_name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        static TContent MakeScroll<TContent, TItem>() where TContent : ScrollContent<TItem> where TItem : Component
        {
            TContent content = new GameObject("content").AddComponent<TContent>();
            content.gameObject.AddComponent<RectTransform>();
            content.itemPrefab = MakeInactive<TItem>("row").gameObject;
            return content;
        }

        [Fact]
        public void HeroDungeon_FriendsDungeonsArriveAndThePickedOneShowsItsMaps()
        {
            HeroDungeonList list = MakeInactive<HeroDungeonList>("heroList");
            list.scrollContent = MakeScroll<ScrollContent_HeroDungeonListItem, HeroDungeonListItem>();
            HeroDungeonMapList mapList = MakeInactive<HeroDungeonMapList>("heroMapList");
            mapList.scrollContent = MakeScroll<ScrollContent_HeroDungeonMapListItem, HeroDungeonMapListItem>();
            list.gameObject.SetActive(true);
            mapList.gameObject.SetActive(true);
            BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);

            // the friends' hero dungeons come from the server, as the special dungeon window asks
            handle.FindFriendHeroDungeon(AccountMgr.Instance.accountUid);
            RunUntil(() => !handle.isSendHeroList);
            list.Init();
            DefHeroDungeon friend = server.seed.heroDungeons[0];
            Assert.Equal(server.seed.heroDungeons.Count, list.scrollContent.itemCount);
            Assert.Equal(0, mapList.scrollContent.itemCount);

            // picking the dungeon shows its maps
            list.scrollContent.GetInstance(0).OnClickItem();
            Assert.Equal(friend.accountUid, handle.selectedDungeonData.ulFriendID);
            Assert.Equal(1, mapList.scrollContent.itemCount);

            // the list asked again replaces the maps, it does not add them twice
            handle.FindFriendHeroDungeon(AccountMgr.Instance.accountUid);
            RunUntil(() => !handle.isSendHeroList);
            list.Init();
            list.scrollContent.GetInstance(0).OnClickItem();
            Assert.Equal(1, mapList.scrollContent.itemCount);
        }

        [Fact]
        public void HeroDungeon_LobbyIconMovesTheLobbyToItsRightEnd()
        {
            GameObject envObj = new GameObject("lobbyEnv");
            envObj.SetActive(false);
            envObj.AddComponent<EnvScroll>();
            LobbyScrollEnv env = envObj.AddComponent<LobbyScrollEnv>();
            env.leftTopTransform = new GameObject("leftTop").transform;
            env.rightBottomTransform = new GameObject("rightBottom").transform;
            env.rightBottomTransform.position = new Vector3(10f, 0f, 0f);
            envObj.SetActive(true);
            LobbyScrollCamera camera = new GameObject("lobbyCamera").AddComponent<LobbyScrollCamera>();
            camera.Init(env);
            LobbyUI_HeroDungeonIcon icon = new GameObject("heroDungeonIcon").AddComponent<LobbyUI_HeroDungeonIcon>();

            icon.OnClickIcon();
            RunUntil(() => 10f == camera.curTransform.position.x);
        }

        [Fact]
        public void SpecialDungeon_RotationFromTheServerFillsTheDungeonList()
        {
            // the rotation the login brought: its groups with the end times sent beside it
            BattleHandle_SpecialDungeon handle = (BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon);
            Assert.Equal(server.seed.specialDungeonRotation, handle.curRotationID);
            Assert.Equal(-1, handle.GetFirstDungeonData(server.seed.specialDungeonExpires[0].dungeonId).lEndTime);

            // a new rotation rebuilds the open list
            GameDataSheetManager.GetReader<GDS_ClientReader.GDS_SpecialDungeonRotationMgr>().DataList[9501] = new GDS_ClientDefine.GDS_SpecialDungeonRotation { ID = 9501, Dungeon1 = 2 };
            SpecialDungeonList list = MakeInactive<SpecialDungeonList>("dungeonList");
            list.listSpecialItem = new List<SpecialDungeonListItem> { MakeInactive<SpecialDungeonListItem>("item") };
            list.gameObject.SetActive(true);
            server.seed.specialDungeonRotation = 9501;
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => 9501 == handle.curRotationID);

            Assert.Equal(2, list.GetRaidDataList[0].iGroupID);
            Assert.True(list.listSpecialItem[0].gameObject.activeSelf);
        }

        [Fact]
        public void AncientGodRaid_OpenGroupFromTheServerShowsInTheSpecialDungeonListWithItsMaps()
        {
            // the handles outlive a test: no raid group picked yet
            BattleHandle_AncientGodRaid handle = (BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid);
            handle.selectDugeonGroup = null;
            SpecialDungeonWindow window = (SpecialDungeonWindow)UIMgr.OpenWindow(WindowType.specialDungeon);
            RunUntil(() => window.isVisible);
            for (int i = 0; i < 3; ++i)
                window.dungeonList.listSpecialItem.Add(MakeInactive<SpecialDungeonListItem>("item" + i));

            // the list as the handle has it redrawn, with the raid's group the login's user state opened
            handle.SetEventChangedSpecialList();
            DungeonData raid = window.dungeonList.GetRaidDataList.Find(data => SpeciaDungeonListItemType.special == data.eListType);
            Assert.Equal(server.seed.ancientGodRaid.groupId, raid.iGroupID);
            Assert.Equal(server.seed.ancientGodRaid.endTime, raid.lEndTime);
            SpecialDungeonListItem item = window.dungeonList.listSpecialItem[window.dungeonList.GetRaidDataList.IndexOf(raid)];
            Assert.True(item.gameObject.activeSelf);

            // picking it shows its maps, one per difficulty
            item.OnClickItem();
            Assert.Same(raid, handle.selectDugeonGroup);
            Assert.Equal(3, window.dungeonMapList.scrollContent.itemCount);
            UIMgr.CloseWindow(WindowType.specialDungeon);
        }
    }
}
