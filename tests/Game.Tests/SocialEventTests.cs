using System.Linq;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The friend, lobby theme, mission and event window jobs from the lobby: the friend list's
    /// sort, the theme chosen in the options, missions, attendance, the beginner gift, game events.
    /// </summary>
    public class SocialEventTests : ManagerFixture
    {
        [Fact]
        public void Friend_SortByLoginFlipsTheArrowAndTheOrder()
        {
            server.seed.friends.Add(new DefFriend { friendType = 1, accountUid = 10006, heroId = 10011, level = 3, nickname = "Recent", loginTime = GameTime.Time });
            FriendListUI list = SocialTests.OpenFriends().friendListUI;
            RunUntil(() => 2 == list.scrollContent.itemCount);

            Touch(list, "Sort");
            bool up = list.arrow.upArrow.activeSelf;
            Assert.Equal(up ? "Friend" : "Recent", list.scrollContent.GetInstance(0).nameText.text);
            Touch(list, "Sort");
            Assert.Equal(!up, list.arrow.upArrow.activeSelf);
            Assert.Equal(up ? "Recent" : "Friend", list.scrollContent.GetInstance(0).nameText.text);
        }

        [Fact]
        public void Option_LobbyThemeChosenIsSavedAndRecentresTheLobbyView()
        {
            EnterLobby();
            LobbyUI lobby = Object.FindObjectOfType<LobbyUI>();
            Touch(lobby, "ViewRight");
            Assert.False(lobby.lobbyViewRightButton.gameObject.activeSelf);

            LocalizeMgr.ChangeLanguage(LanguageType.English, false);
            int before = DataStorage.Option_Game.LoadLobbyThemeType();
            Touch(lobby, "SubMenu/Open");
            Touch(lobby, "SubMenu/Panel/Option");
            SubWindow_Option option = Object.FindObjectOfType<SubWindow_Option>();
            Touch(option, "Tabs/Game");
            OptionType_LobbyTheme theme = option.optionGame.lobbyTheme;
            // the theme's name: with none chosen yet, the default theme that the lobby loads
            string shown = theme.themeName.localizeTarget.text;
            Assert.Equal(0 == before ? "Default" : ((LobbyThemeType)before).ToString(), shown);
            // a touch shows the next theme
            Touch(option, "Game/Theme");
            LobbyThemeType chosen = (LobbyThemeType)DataStorage.Option_Game.LoadLobbyThemeType();
            Assert.NotEqual(shown, theme.themeName.localizeTarget.text);
            Assert.Equal(chosen.ToString(), theme.themeName.localizeTarget.text);
            Assert.True(lobby.lobbyViewRightButton.gameObject.activeSelf);
            Assert.True(lobby.lobbyViewLeftButton.gameObject.activeSelf);
        }

        [Fact]
        public void Mission_AndAchievementRewardsReachTheBalanceAndTheRowsShowTitleAndReward()
        {
            LocalizeMgr.ChangeLanguage(LanguageType.English, false);
            server.seed.missions.Add(new DefMission { dayType = (int)GDE_MissionDayType.Daily, missionType = (int)GDE_MissionType.Scenario, count = 5 });
            EnterLobby();
            Touch(Object.FindObjectOfType<LobbyUI>(), "Mission");
            MissionWindow window = Object.FindObjectOfType<MissionWindow>();
            ScrollContent_MissionItem daily = window.missionItemGroup.dailyScrollRect.content.GetComponent<ScrollContent_MissionItem>();
            RunUntil(() => 0 < daily.itemCount && MissionMgr.Instance.GetMissionList(GDE_MissionDayType.Daily)[0].IsMissionItemFlag(MissionItemFlag.Reward));
            MissionItem row = daily.GetInstance(0);
            Assert.Equal("Clear 5 scenario maps", row.titleText.text);
            Assert.Equal("Clear scenario maps today.", row.descText.text);
            Assert.Equal("5,000", row.rewardItem.rewardImage.rewardText.text);
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);

            Touch(row.gameObject);
            RunUntil(() => gold + 5000 == CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));

            // the achievements' tab: the first achievement (5 maps, 6 cleared) gives its 50 gems
            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);
            Touch(window, "Tabs/Achieve");
            ScrollContent_MissionItem achieves = window.missionItemGroup.missionScrollRect.content.GetComponent<ScrollContent_MissionItem>();
            MissionItem first = achieves.GetInstance(0);
            Assert.Equal("Clear 5 scenario maps", first.titleText.text);
            Touch(first.gameObject);
            RunUntil(() => gems + 50 == CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Equal(gems + 50, server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gem).value);
        }

        [Fact]
        public void Attendance_FromTheLobbySubMenuShowsTheDaysCheckedAndClosesAfterItsDelay()
        {
            EnterLobby();
            LobbyUI ui = Object.FindObjectOfType<LobbyUI>();
            Touch(ui, "SubMenu/Open");
            Touch(ui, "SubMenu/Panel/Attendance");
            AttendanceWindow window = Object.FindObjectOfType<AttendanceWindow>();
            EngineLoop.Frame();
            Assert.Equal("3", window.attendanceCountText.text);
            Assert.All(window.attendanceItemArray, day => Assert.True(day.gameObject.activeSelf));
            // the third day's item (the sheet's 1001) shows its count, one
            UnityEngine.UI.Text count = window.attendanceItemArray[2].rewardItem.itemSlot.countText;
            Assert.True(count.gameObject.activeSelf);
            Assert.Equal("1", count.text);
            // today's new check, day 3, gave that one 1001 to the seed's ten
            Assert.Equal(11, ItemInfoMgr.Instance.GetItemCount(1001));

            // a touch before its delay leaves it open
            Touch(window, "Close");
            Assert.True(window.gameObject.activeSelf);
            RunUntil(() => { Touch(window, "Close"); return !window.gameObject.activeSelf; });

            // day 5's check at a later login: its 30 stamina are in the client and the lobby's top bar at once
            int stamina = AccountMgr.Instance.stamina;
            server.seed.attendanceCount = 5;
            server.seed.isNewAttendance = true;
            LoginAgain();
            EnterLobby();
            Assert.Equal(stamina + 30, AccountMgr.Instance.stamina);
            Assert.StartsWith(AccountMgr.Instance.stamina + "/", Object.FindObjectOfType<LobbyUI>().GetComponentInChildren<LobbyUI_Stamina>().valueText.text);
            // day 7's: its hero (the sheet's 10021) is among the client's heroes at once
            int heroes = ActorDataMgr.Instance.actorCount;
            server.seed.attendanceCount = 7;
            server.seed.isNewAttendance = true;
            LoginAgain();
            Assert.Equal(heroes + 1, ActorDataMgr.Instance.actorCount);
            Assert.Equal(10021, ActorDataMgr.Instance.GetActorData(server.seed.heroes.Last().heroUid).actorID);
        }

        [Fact]
        public void BeginnerGift_FromTheLobbyListsTheScenariosOfItsFirstChapter()
        {
            EnterLobby();
            Touch(Object.FindObjectOfType<LobbyUI>(), "BeginnerGift");
            SubWindow_BeginnerGift window = Object.FindObjectOfType<SubWindow_BeginnerGift>();
            EngineLoop.Frame();

            Assert.NotEqual(0, window.ScrollContent.itemCount);
            Assert.Equal(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ScenarioMgr>().DataList.Values.Count(s => (int)s.DifficultyType == 1), window.ScrollContent.itemCount);
        }

        /// <summary>
        /// The lobby is entered as the program enters it, from the login window's touch: it loads at the account login's
        /// answer, and the user state that brings the game events (here one new since the fixture's login) answers later.
        /// </summary>
        [Fact]
        public void GameEvents_TheServersRunningEventIsListedInTheLobby()
        {
            server.seed.gameEvents[0].eventValue = 30;
            LoginWindow login = (LoginWindow)UIMgr.OpenWindow(WindowType.loginWindow);
            RunUntil(() => login.isVisible);
            Touch(login.gameObject);
            RunUntil(() => Object.FindObjectOfType<LobbyUI>() != null && Object.FindObjectOfType<LoadScene>() == null && !NetworkMgr.GetInstance().isRequestingStatus());
            LobbyUI_GameEventGroupController events = Object.FindObjectOfType<LobbyUI_GameEventGroupController>();

            GameEventData shown = events.EventCheckList[0].GameEventData;
            Assert.Equal(GDE_EventType.EventMapExpUp, shown.eventType);
            Assert.Equal(30, shown.eventValue);
            Assert.True(events.EventCheckList[0].gameObject.activeSelf);
        }
    }
}
