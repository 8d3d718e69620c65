using System.Linq;
using UnityEngine;
using Xunit;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// The guild windows opened from the lobby's guild building through their views, their requests
    /// and the answers of the game server stand-in.
    /// </summary>
    public class GuildTests : ManagerFixture
    {
        internal static void LoadMyGuild()
        {
            GuildMgr.Instance.TryGuildInfo();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
        }

        // another guild of three: its master (Boss, Lv.20) and two members
        void AddOtherGuild(ulong _uid, string _name, GuildJoinType _join_type)
        {
            server.seed.otherGuilds.Add(new DefGuild { guildUid = _uid, guildName = _name, intro = "hi", joinType = (int)_join_type, memberCount = 3, memberLimit = 30 });
            server.seed.otherGuildMembers[_uid] = Enumerable.Range(0, 3).Select(i => new DefGuildMember { accountUid = 20000 + _uid * 10 + (ulong)i, nickname = 0 == i ? "Boss" : "Member" + i, level = 20 - i, guildGrade = 0 == i ? 0 : 3 }).ToList();
        }

        // the guild window from the lobby's guild building (on the lobby's left view)
        internal static GuildWindow OpenGuild()
        {
            Lobby lobby = EnterLobby();
            RunUntil(() => null != lobby.LobbyEnv);
            Touch(Object.FindObjectOfType<LobbyUI>(), "ViewLeft");
            RunUntil(() => lobby.LobbyEnv.transform.Find("Guild").position.x == lobby.lobbyCamera.curTransform.position.x);
            TouchBuilding(lobby, "Guild");
            GuildWindow window = Object.FindObjectOfType<GuildWindow>();
            EngineLoop.Frame();
            return window;
        }

        // the siege lobby from the guild window's siege button
        internal static GuildSiegeLobbyWindow OpenSiegeLobby()
        {
            Touch(OpenGuild(), "After/Siege");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            return (GuildSiegeLobbyWindow)UIMgr.Instance.GetMainWindow(WindowType.guildSiegeLobby);
        }

        // the guild raid window from the guild window's raid button
        static GuildRaidWindow OpenRaid()
        {
            Touch(OpenGuild(), "After/Raid");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            return (GuildRaidWindow)UIMgr.Instance.GetMainWindow(WindowType.guildRaid);
        }

        // a guild name typed in the find tab and searched; the found guild's info window opens
        static GuildSub_GuildInfo SearchGuild(GuildWindow _window, string _name)
        {
            _window.guildJoinBefore.findGuild.inputGuildName.text = _name;
            Touch(_window, "Before/Find/Search");
            GuildSub_GuildInfo info = (GuildSub_GuildInfo)UIMgr.Instance.GetSubWindow(SubWindowType.guildInfo);
            RunUntil(() => info.gameObject.activeSelf);
            return info;
        }

        [Fact]
        public void MyGuild_WindowShowsTheGuildTheLoginBrought()
        {
            // the fixture's login asked for the account's guild; nothing asks again
            GuildWindow window = OpenGuild();

            Assert.True(window.guildJoinAfter.gameObject.activeSelf);
            Assert.False(window.guildJoinBefore.gameObject.activeSelf);
            GuildInfoUI infoUI = window.guildJoinAfter.guildInfo.guildInfoUI;
            Assert.Equal("Testers (1)", infoUI.guildName.text);
            Assert.Equal("Lv.12 Tester", infoUI.guildMaster.text);
            Assert.Equal("1/30", infoUI.guildMemberCount.text);

            // the members tab lists the members, its inner tab those not attended today
            Touch(window, "After/Tabs/Members");
            After_GuildMember members = window.guildJoinAfter.guildMember;
            RunUntil(() => 1 == members.memberList.scrollContent.itemCount);
            Assert.Equal("1/30", members.memberList.guildMemberCount.text);
            Assert.Equal("Lv.12 Tester", members.memberList.scrollContent.GetInstance(0).levelNameText.text);
            // the master's grade by its name, and logged in today
            Assert.Equal("Master", members.memberList.scrollContent.GetInstance(0).memberGradeText.text);
            Assert.Equal("0", members.memberList.scrollContent.GetInstance(0).accessDayText.text);
            Touch(window, "After/Members/Tabs/Absent");
            Assert.False(members.memberList.gameObject.activeSelf);
            RunUntil(() => 1 == members.absentMemberList.scrollContent.itemCount);
            Assert.Equal("1/1", members.absentMemberList.absentMemberCount.text);

            // the find tab opens another guild's info, its members in the list for a joined player
            AddOtherGuild(602, "Rivals", GuildJoinType.ApplyJoin);
            Touch(window, "After/Tabs/Find");
            window.guildJoinAfter.findGuild.inputGuildName.text = "Rivals";
            Touch(window, "After/Find/Search");
            GuildSub_GuildInfo info = (GuildSub_GuildInfo)UIMgr.Instance.GetSubWindow(SubWindowType.guildInfo);
            RunUntil(() => info.gameObject.activeSelf);
            Assert.False(info.scrollContent_Before.gameObject.activeSelf);
            Assert.Equal(3, info.scrollContent_After.itemCount);
            Assert.Equal("Lv.20 Boss", info.scrollContent_After.GetInstance(0).levelNameText.text);
        }

        /// <summary>
        /// The history tab lists the guild's log: the guild war won names the rival guild in its line.
        /// </summary>
        [Fact]
        public void MyGuild_HistoryTabListsTheGuildsLog()
        {
            GuildWindow window = OpenGuild();
            Touch(window, "After/Tabs/History");
            After_GuildHistory history = window.guildJoinAfter.guildHistory;
            RunUntil(() => 1 == history.scrollContent.itemCount);

            Assert.False(window.guildJoinAfter.guildInfo.gameObject.activeSelf);
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_guild_history_attack_win", "Walls"), history.scrollContent.GetInstance(0).historyText.text);
        }

        [Fact]
        public void Join_RequestToAnApplyingGuildShowsTheGuildWaitedOn()
        {
            server.seed.account.guildUid = 0;
            // the recommended list holds this guild alone (not the seed's siege enemy)
            server.seed.otherGuilds.Clear();
            AddOtherGuild(601, "Appliers", GuildJoinType.ApplyJoin);
            LoadMyGuild();
            GuildWindow window = OpenGuild();
            Before_FindGuild findGuild = window.guildJoinBefore.findGuild;
            RunUntil(() => findGuild.scrollContent.itemCount == 1);
            Assert.Equal("Lv.20 Boss", findGuild.scrollContent.GetInstance(0).guildMaster.text);
            Assert.False(findGuild.guildWaiting.gameObject.activeSelf);

            GuildSub_GuildInfo info = SearchGuild(window, "Appliers");
            Assert.Same(info, Assert.Single(Object.FindObjectsOfType<GuildSub_GuildInfo>()));
            Assert.Equal("3/30", info.memberCountText.text);
            // not joined: the members show in the list before joining
            Assert.False(info.scrollContent_After.gameObject.activeSelf);
            Assert.Equal(new[] { "Lv.20 Boss", "Lv.19 Member1", "Lv.18 Member2" }, Enumerable.Range(0, 3).Select(i => info.scrollContent_Before.GetInstance(i).levelNameText.text));
            Touch(info, "Join");
            RunUntil(() => null != GuildMgr.Instance.joinRequestGuildInfo);

            Assert.True(findGuild.guildWaiting.gameObject.activeSelf);
            Assert.Equal("Appliers (3)", findGuild.guildWaiting.guildName.text);
            // the guild waited on leaves the recommended list
            Assert.Equal(0, findGuild.scrollContent.itemCount);
            Assert.Null(GuildMgr.Instance.myGuildInfo);

            // a new login brings the request back
            LoginAgain();
            findGuild = OpenGuild().guildJoinBefore.findGuild;
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.True(findGuild.guildWaiting.gameObject.activeSelf);
            Assert.Equal("Appliers (3)", findGuild.guildWaiting.guildName.text);
            Assert.Equal(0, findGuild.scrollContent.itemCount);
        }

        [Fact]
        public void Search_AnEmptyNameIsAnsweredInTheMessageBox()
        {
            server.seed.account.guildUid = 0;
            LoadMyGuild();
            LocalizeMgr.ChangeLanguage(LanguageType.English, false);
            GuildWindow window = OpenGuild();

            window.guildJoinBefore.findGuild.inputGuildName.text = string.Empty;
            Touch(window, "Before/Find/Search");
            Assert.Equal("Enter a guild name to search.", MessageBox.Instance.messageDefault.descText.text);
            Touch(MessageBox.Instance, "Default/TypeOk/Ok");
            Assert.False(MessageBox.Instance.gameObject.activeSelf);
        }

        /// <summary>
        /// The seed's Walls, free to join (its members last logged in a day and three days ago, its log
        /// holds its defence lost to my old guild): joined, left, found again and joined again.
        /// </summary>
        [Fact]
        public void Join_AFreeGuildTakesTheAccountAndTheWindowTurnsToIt()
        {
            server.seed.account.guildUid = 0;
            AddOtherGuild(603, "Open Doors", GuildJoinType.FreeJoin);
            LoadMyGuild();
            LocalizeMgr.ChangeLanguage(LanguageType.English, false);
            GuildWindow window = OpenGuild();
            Assert.True(window.guildJoinBefore.gameObject.activeSelf);

            Touch(SearchGuild(window, "Walls"), "Join");
            RunUntil(() => null != GuildMgr.Instance.myGuildInfo);

            Assert.Equal("Walls", GuildMgr.Instance.myGuildInfo.guildName);
            Assert.Null(GuildMgr.Instance.joinRequestGuildInfo);
            Assert.True(window.guildJoinAfter.gameObject.activeSelf);
            Assert.Equal("Walls (3)", window.guildJoinAfter.guildInfo.guildInfoUI.guildName.text);
            Assert.Equal("Lv.11 Rival", window.guildJoinAfter.guildInfo.guildInfoUI.guildMaster.text);

            // the members tab: the days since each member's last login
            Touch(window, "After/Tabs/Members");
            ScrollContent_GuildMemberListItem members = window.guildJoinAfter.guildMember.memberList.scrollContent;
            RunUntil(() => 3 == members.itemCount);
            Assert.Equal(new[] { "Lv.11 Rival 1", "Lv.12 Tester 0", "Lv.13 Avenger 3" },
                Enumerable.Range(0, 3).Select(i => members.GetInstance(i).levelNameText.text + " " + members.GetInstance(i).accessDayText.text).OrderBy(row => row));
            // the history tab: the guild's own log, my join over its defence (not my old guild's attack on it)
            Touch(window, "After/Tabs/History");
            ScrollContent_GuildHistoryListItem history = window.guildJoinAfter.guildHistory.scrollContent;
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(new[] { "Tester joined the guild", "Defense against Testers lost" }, Enumerable.Range(0, history.itemCount).Select(i => history.GetInstance(i).historyText.text));
            // the board takes my post
            Touch(window, "After/Tabs/Board");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            window.guildJoinAfter.guildMessage.inputMessage.text = "for Walls";
            Touch(window, "After/Board/Write");
            RunUntil(() => 1 == GuildMgr.Instance.postHandler.Count(GuildLogTypeCL.Post));

            // left for another guild, whose history holds only my join there
            Touch(window, "After/Tabs/Info");
            Touch(window, "After/Info/Leave");
            RunUntil(() => null == GuildMgr.Instance.myGuildInfo);
            Touch(SearchGuild(window, "Open Doors"), "Join");
            RunUntil(() => null != GuildMgr.Instance.myGuildInfo);
            Touch(window, "After/Tabs/History");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(new[] { "Tester joined the guild" }, Enumerable.Range(0, history.itemCount).Select(i => history.GetInstance(i).historyText.text));
            // and whose board holds no post of Walls
            Touch(window, "After/Tabs/Board");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(0, GuildMgr.Instance.postHandler.Count(GuildLogTypeCL.Post));

            // left again, Walls is found again and takes the account back
            Touch(window, "After/Tabs/Info");
            Touch(window, "After/Info/Leave");
            RunUntil(() => null == GuildMgr.Instance.myGuildInfo);
            Touch(SearchGuild(window, "Walls"), "Join");
            RunUntil(() => null != GuildMgr.Instance.myGuildInfo);
            Assert.Equal("Walls (3)", window.guildJoinAfter.guildInfo.guildInfoUI.guildName.text);
            // its board holds my post again
            Touch(window, "After/Tabs/Board");
            RunUntil(() => 1 == GuildMgr.Instance.postHandler.Count(GuildLogTypeCL.Post));
        }

        [Fact]
        public void Create_ATakenNameIsRefusedWithItsOwnMessageAndACheckedOneCreatesTheGuild()
        {
            server.seed.account.guildUid = 0;
            AddOtherGuild(603, "Taken", GuildJoinType.FreeJoin);
            LoadMyGuild();
            LocalizeMgr.ChangeLanguage(LanguageType.English, false);
            GuildWindow window = OpenGuild();
            Touch(window, "Before/Tabs/Create");
            Before_GuildCreate create = window.guildJoinBefore.guildCreate;
            GuildSub_MakeGuildMark.makeMark.SetData(2, 3, 1);

            create.inputGuildName.text = "Taken";
            Touch(window, "Before/Create/CheckName");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.False(create.createObj.activeSelf);
            Assert.Equal("This guild name is already taken.", MessageBox.Instance.messageDefault.descText.text);
            MessageBox.Instance.OnClick_Ok();

            create.inputGuildName.text = "Fresh";
            create.inputMessage.text = "welcome";
            Touch(window, "Before/Create/CheckName");
            RunUntil(() => create.createObj.activeSelf);
            Touch(window, "Before/Create/Create");
            RunUntil(() => null != GuildMgr.Instance.myGuildInfo);

            MyGuildInfo myGuild = GuildMgr.Instance.myGuildInfo;
            Assert.Equal("Fresh", myGuild.guildName);
            Assert.Equal(new[] { 2, 3, 1 }, new[] { myGuild.markIndex, myGuild.markColorIndex, myGuild.markBackIndex });
            Assert.Equal(GDE_GuildMemberType.GuildMaster, Helper_Guild.GetMyGrade());
            // the guild window greets the new guild
            Assert.True(window.subCreatedGuild.gameObject.activeSelf);
            Assert.Equal("Fresh", window.subCreatedGuild.guildNameText.text);
        }

        [Fact]
        public void Raid_RankAndRewardTabsListTheRankingsAndEachGradesRewards()
        {
            server.seed.guildRaidMemberRanks.Add(new DefGRaidMemberRankInfo { accountUid = 10001, nickname = "Tester", level = 12, totalDamage = 12345678 });

            GuildRaidWindow raid = OpenRaid();
            Touch(raid, "Tabs/Rank");
            Touch(raid, "Rank/Tabs/Guild");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            GuildRaidSub_RankInfo rankInfo = raid.transform.Find("Rank").GetComponent<GuildRaidSub_RankInfo>();

            Assert.Equal(server.seed.guildRaidRanks.Count, rankInfo.scrollContent_Guild.itemCount);
            Assert.Equal(server.seed.guildRaidRanks[0].guildName, rankInfo.scrollContent_Guild.GetInstance(0).guildName.text);
            Touch(raid, "Rank/Tabs/Member");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(1, rankInfo.scrollContent_Member.itemCount);
            GuildRaidGuildMemberRankListItem member = rankInfo.scrollContent_Member.GetInstance(0);
            Assert.Equal("Lv.12 Tester", member.actorLvName.text);
            Assert.Equal("12M", member.dmgText.text);

            // the reward tab lists the first grade's rewards, its second tab the next grade's (the sheet's reward list)
            Touch(raid, "Tabs/Reward");
            ScrollContent_GainListItem rewards = raid.transform.Find("Reward/Scroll/Content").GetComponent<ScrollContent_GainListItem>();
            RunUntil(() => 2 == rewards.itemCount);
            Assert.Equal(new[] { "Guild Points x50", "Gold x5,000" }, new[] { rewards.GetInstance(0).descText.text, rewards.GetInstance(1).descText.text });
            Touch(raid, "Reward/Tabs/Grade2");
            Assert.Equal(new[] { "Guild Points x100", "Gems x30" }, new[] { rewards.GetInstance(0).descText.text, rewards.GetInstance(1).descText.text });
        }

        [Fact]
        public void Raid_BattleWithTheRaidTeamOnTheFieldIsFoughtToItsResult()
        {
            // the seed's guild boss: level 21, 750000 of 752000 HP left
            GuildRaidWindow raid = OpenRaid();
            Assert.Equal("750000/752000", raid.transform.Find("Boss/Info/HP").GetComponent<UnityEngine.UI.Text>().text);
            Assert.StartsWith("Lv.21 ", raid.transform.Find("Boss/Info/Name").GetComponent<UnityEngine.UI.Text>().text);
            Touch(raid, "Boss/Start");
            MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.guildRaidPrepare);
            RunUntil(() => prepare.isVisible);
            Assert.Equal(BattleTeamType.GuildRaid, BattleTeamMgr.Instance.currentTeamType);
            // the raid team: the prepare window's three hero cards touched into its slots
            ScrollContent_ActorCardSlotUI list = prepare.transform.Find("Heroes/Scroll/Content").GetComponent<ScrollContent_ActorCardSlotUI>();
            RunUntil(() => 3 <= list.itemCount);
            ulong[] heroes = server.seed.heroes.Take(3).Select(hero => hero.heroUid).ToArray();
            foreach (ulong hero in heroes)
                BattleTests.TouchHeroCard(list, hero);
            Assert.Equal(heroes, BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.GuildRaid, 0).actorSerialArray.Take(3));
            Touch(prepare, "Enter");
            RunUntil(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying);

            BattleStage_GuildRaid stage = Assert.IsType<BattleStage_GuildRaid>(BattleMgr.instance.GetCurrentStage());
            // the boss fights with the guild boss's HP
            Assert.Equal(752000, stage.GetBossMaxHP());
            Assert.Equal(750000, stage.GetCurBossHP());
            Assert.Equal(heroes.OrderBy(uid => uid), stage.GetActorList(ActorType.Player).Select(actor => actor.actorServerSerial).OrderBy(uid => uid));

            // fought on auto until the boss falls, the team falls or time runs out: the result window shows the damage
            BattleHandle.GetCurrentBattleHandler<BattleHandle_GuildRaid>().battleControl.SetUser_AutoBattle(true);
            GuildRaidResultWindow result = null;
            for (int i = 0; i < 60000 && (null == result || !result.isVisible); ++i)
            {
                EngineLoop.Frame();
                result = Object.FindObjectOfType<GuildRaidResultWindow>();
                // the finish answer in real time: the killed boss stays on the field until the window reads it
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(0 < stage.GetBossMaxHP() - stage.GetCurBossHP());
            // the finish answer's tickets: the try is used
            Assert.Equal(2, GuildRaidMgr.Instance.remainCount);
            // the raid info the raid window asks again as it opens: the damage shown came off the boss
            GuildRaidMgr.Instance.TryGuildRaidInfo();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal((750000 - GuildRaidMgr.Instance.curBossInfo.bossHP).ToString(), result.dmg.text);
            Assert.Equal(stage.GetCurBossHP(), GuildRaidMgr.Instance.curBossInfo.bossHP);
            Assert.Contains((GuildRaidMgr.Instance.curBossInfo.bossHP * 100f / 752000).ToString("F2") + "%", result.hpRatio.text);
            Assert.Equal(2, GuildRaidMgr.Instance.remainCount);
            // its return button leads back to the lobby, where the guild window opens and the top bar shows the tickets left
            Touch(result, "Guild");
            RunUntil(() => UIMgr.Instance.GetMainWindow(WindowType.guild).isVisible && null == UnityEngine.Object.FindObjectOfType<LoadScene>());
            Assert.Equal("2/3", Object.FindObjectOfType<LobbyUI_GuildRaidTicket>().valueText.text);
        }

        [Fact]
        public void Siege_TheMasterRegistersAndTheSeasonsMatchTimeOffersTheStart()
        {
            GuildSiegeLobbyWindow lobby = OpenSiegeLobby();
            GuildSiegeStateUI stateUI = lobby.stateUI;
            Assert.True(stateUI.joinBtnObj.activeSelf);
            Assert.False(lobby.defenseSettingObj.activeSelf);

            Touch(lobby, "State/Join");
            RunUntil(() => GuildWarMgr.Instance.seasonInfo.isRegister);

            Assert.False(stateUI.joinBtnObj.activeSelf);
            Assert.True(stateUI.startBtnObj.activeSelf);
            Assert.True(server.seed.gwarSeason.isRegister);
            Assert.True(lobby.defenseSettingObj.activeSelf);
        }

        [Fact]
        public void Authority_GradesAllowOnlyWhatTheyMay()
        {
            server.seed.guildMembers[0].guildGrade = (int)GDE_GuildMemberType.Officer;
            LoadMyGuild();

            Assert.True(Helper_Guild.HasAuthority_AcceptJoin());
            Assert.False(Helper_Guild.HasAuthority_ChangeGuildIntro());
            Assert.False(Helper_Guild.HasAuthority_ChangeOption());

            server.seed.account.guildUid = 0;
            LoadMyGuild();
            Assert.Equal(GDE_GuildMemberType.None, Helper_Guild.GetMyGrade());
            Assert.False(Helper_Guild.HasAuthority_AcceptJoin());
        }

        [Fact]
        public void GuildOption_LimitingJoinsTurnsAutoAcceptOffAndLocksIt()
        {
            GuildWindow window = OpenGuild();
            Touch(window, "After/Info/Option");
            GuildSub_GuildOption option = window.subGuildOption;
            Assert.True(option.gameObject.activeSelf);
            option.autoDisbleColor = Color.black;
            option.autoAcceptSlider.value = 1f;

            option.limitJoinSlider.value = 1f;
            Assert.Equal(0f, option.autoAcceptSlider.value);
            Assert.False(option.autoAcceptSlider.interactable);
            Assert.Equal(option.autoDisbleColor, option.autoText.color);

            option.limitJoinSlider.value = 0f;
            Assert.True(option.autoAcceptSlider.interactable);
        }

        [Fact]
        public void AttendanceReward_ListsTheSheetsAttendanceSteps()
        {
            GuildWindow window = OpenGuild();
            Touch(window, "After/Info/Attend");
            Assert.True(window.subAttendReward.gameObject.activeSelf);
            Assert.Equal(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Check_Attendance_GuildMgr>().DataList.Count,
                window.subAttendReward.scrollContent.itemCount);

            // Back closes the sub-window, then the guild window
            GameMgr.OnEscapeFunc();
            Assert.False(window.subAttendReward.gameObject.activeSelf);
            GameMgr.OnEscapeFunc();
            Assert.False(window.isVisible);
        }
    }
}
