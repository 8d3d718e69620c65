using System.Linq;
using ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Values the modes' windows read and their sources hand on: my own hero dungeon in the list
    /// answer, the endless tower's deploy button texts, the lobby's combat prepare area in the arena
    /// windows, the arena winning streak, the guild siege grades.
    /// </summary>
    public class ModeWindowTests : ManagerFixture
    {
        [Fact]
        public void HeroDungeon_MyOwnDungeonInTheListAnswerLeadsTheListUntilANewListLacksIt()
        {
            DefHeroDungeon friend = server.seed.heroDungeons[0];
            DefHeroDungeon mine = new DefHeroDungeon { endTime = friend.endTime + 100, difficultyGroupId = friend.difficultyGroupId, discoveryGroupId = friend.discoveryGroupId, accountUid = AccountMgr.Instance.accountUid, clearCount = 2, nickName = "Tester" };
            server.seed.heroDungeons.Add(mine);
            BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
            SubWidow_HeroDungeon sub = ModeTests.OpenHeroDungeonWindow(ModeTests.OpenSpecialDungeonWindow());

            // my dungeon comes first, and picking it counts its clears
            Assert.Equal(2, sub.heroList.scrollContent.itemCount);
            Touch(sub.heroList.scrollContent.GetInstance(0).gameObject);
            Assert.Equal(mine.accountUid, handle.selectedDungeonData.ulFriendID);
            Assert.Equal(mine.clearCount, handle.GetSelectClearCount());

            server.seed.heroDungeons.Remove(mine);
            NetworkMgr.GetInstance().Request(new C2S_HeroDungeonList { accountUid = AccountMgr.Instance.accountUid });
            RunUntil(() => null == handle.GetMyHeroData());
        }

        [Fact]
        public void HeroDungeon_ClosedByItsCloseButtonOpensAgainFromTheSpecialDungeonWindow()
        {
            SpecialDungeonWindow window = ModeTests.OpenSpecialDungeonWindow();
            SubWidow_HeroDungeon sub = ModeTests.OpenHeroDungeonWindow(window);

            Touch(sub, "Close");
            RunUntil(() => !sub.isVisible);

            ModeTests.OpenHeroDungeonWindow(window);
            Assert.True(sub.gameObject.activeInHierarchy);
        }

        [Fact]
        public void EndlessTower_DeployButtonReadsFormationThenQuickFormation()
        {
            Touch(ModeTests.OpenNextTowerFloor(), "Prepare");
            EndlessTowerPrepareWindow window = (EndlessTowerPrepareWindow)UIMgr.Instance.GetMainWindow(WindowType.endlessTowerPrepare);
            RunUntil(() => window.isVisible);
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_lobby_btn_foramtion"), window.buttonText.text);

            Touch(window, "Deploy");

            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_hero_btn_quick_formation_c"), window.buttonText.text);
            UIMgr.CloseWindow(WindowType.endlessTowerPrepare);
        }

        [Fact]
        public void SingleArenaDefense_LobbyCombatAreaTakesTouchesWhileOpen()
        {
            // the single arena window's defense button; its lobby view shows the lobby's combat prepare area
            Touch(ModeTests.OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena), "Defense");
            LobbyExtendArea_CombatPrepare area = Object.FindObjectOfType<LobbyExtendArea_CombatPrepare>();
            Assert.True(area.isTouch);

            GameMgr.OnEscapeFunc();
            RunUntil(() => !area.isTouch);
        }

        [Fact]
        public void Arena_WinningStreakPopupShowsFromTheFirstBonusStreak()
        {
            // from the lobby: the single arena window's battle button, the prepare window's streak held down
            MainWindow arena = ModeTests.OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena);
            Touch(arena, "Battle");
            MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.singleArenaPrepare);
            RunUntil(() => prepare.isVisible);
            ArenaWinningStreakDesc desc = prepare.transform.Find("Matches/Streak").GetComponent<ArenaWinningStreakDesc>();

            // the login's streak is below the first bonus streak
            Assert.True(server.seed.pvp.record < desc.MinRecord);
            desc.OnPointerDown(null);
            Assert.False(desc.popupUI.activeSelf);
            desc.OnPointerUp(null);

            // a streak of the first bonus (a later user state); the prepare window closed and opened again
            server.seed.pvp.record = desc.MinRecord;
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Touch(prepare, "Close");
            RunUntil(() => !prepare.isVisible);
            Touch(arena, "Battle");
            RunUntil(() => prepare.isVisible);
            desc.OnPointerDown(null);
            Assert.True(desc.popupUI.activeSelf);
        }

        [Fact]
        public void GuildSiege_RewardHistoryListsEveryGrade()
        {
            // the siege lobby's history, its reward tab
            Touch(GuildTests.OpenSiegeLobby(), "History");
            GuildSiegeSub_History history = (GuildSiegeSub_History)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeHistory);
            RunUntil(() => history.isVisible);
            Touch(history, "Tabs/Reward");

            int grades = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GuildWarGradeMgr>().DataList.Count;
            Assert.True(0 < grades);
            Assert.Equal(grades, history.historyReward.scrollContent.itemCount);
        }
    }
}
