using System.Linq;
using UnityEngine;
using Xunit;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// The guild windows as the game opens them (prefab stand-ins), their requests and the answers
    /// of the game server stand-in.
    /// </summary>
    public class GuildTests : ManagerFixture
    {
        internal static T OpenPrefab<T>(string _name) where T : Component
        {
            T component = Object.Instantiate(Resources.Load<T>("guild/" + _name));
            component.gameObject.SetActive(true);
            return component;
        }

        internal static void LoadMyGuild()
        {
            GuildMgr.Instance.TryGuildInfo();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
        }

        void AddOtherGuild(ulong _uid, string _name, GuildJoinType _join_type)
        {
            server.seed.otherGuilds.Add(new DefGuild { guildUid = _uid, guildName = _name, intro = "hi", joinType = (int)_join_type, memberCount = 3, memberLimit = 30 });
        }

        [Fact]
        public void MyGuild_WindowShowsTheGuildTheLoginBrought()
        {
            // the fixture's login asked for the account's guild; nothing asks again
            GuildWindow window = OpenPrefab<GuildWindow>("windowGuild");
            window.OpenWindow();
            EngineLoop.Frame();

            Assert.True(window.guildJoinAfter.gameObject.activeSelf);
            Assert.False(window.guildJoinBefore.gameObject.activeSelf);
            GuildInfoUI infoUI = window.guildJoinAfter.guildInfo.guildInfoUI;
            Assert.Equal("Testers (1)", infoUI.guildName.text);
            Assert.Equal("Lv.12 Tester", infoUI.guildMaster.text);
            Assert.Equal("1/30", infoUI.guildMemberCount.text);
        }

        [Fact]
        public void Join_RequestToAnApplyingGuildShowsTheGuildWaitedOn()
        {
            server.seed.account.guildUid = 0;
            AddOtherGuild(601, "Appliers", GuildJoinType.ApplyJoin);
            LoadMyGuild();

            Before_FindGuild findGuild = OpenPrefab<Before_FindGuild>("findGuild");
            RunUntil(() => findGuild.scrollContent.itemCount == 1);
            Assert.False(findGuild.guildWaiting.gameObject.activeSelf);

            GuildSub_GuildInfo.guildInfo = GuildMgr.Instance.recommandGuildList[0];
            OpenPrefab<GuildSub_GuildInfo>("subGuildInfo").OnClickJoin();
            RunUntil(() => null != GuildMgr.Instance.joinRequestGuildInfo);

            Assert.True(findGuild.guildWaiting.gameObject.activeSelf);
            Assert.Equal("Appliers (3)", findGuild.guildWaiting.guildName.text);
            // the guild waited on leaves the recommended list
            Assert.Equal(0, findGuild.scrollContent.itemCount);
            Assert.Null(GuildMgr.Instance.myGuildInfo);
        }

        [Fact]
        public void Join_AFreeGuildTakesTheAccountAndTheWindowTurnsToIt()
        {
            server.seed.account.guildUid = 0;
            AddOtherGuild(602, "Open Doors", GuildJoinType.FreeJoin);
            LoadMyGuild();
            GuildWindow window = OpenPrefab<GuildWindow>("windowGuild");
            window.OpenWindow();
            EngineLoop.Frame();
            Assert.True(window.guildJoinBefore.gameObject.activeSelf);

            GuildMgr.Instance.TryGuildRecommandList();
            RunUntil(() => 1 == GuildMgr.Instance.recommandGuildList.Count);
            GuildSub_GuildInfo.guildInfo = GuildMgr.Instance.recommandGuildList[0];
            OpenPrefab<GuildSub_GuildInfo>("subGuildInfo").OnClickJoin();
            RunUntil(() => null != GuildMgr.Instance.myGuildInfo);

            Assert.Equal("Open Doors", GuildMgr.Instance.myGuildInfo.guildName);
            Assert.Null(GuildMgr.Instance.joinRequestGuildInfo);
            Assert.True(window.guildJoinAfter.gameObject.activeSelf);
            Assert.Equal("Open Doors (1)", window.guildJoinAfter.guildInfo.guildInfoUI.guildName.text);
        }

        [Fact]
        public void Create_ACheckedNameCreatesTheGuildWithTheMarkMade()
        {
            server.seed.account.guildUid = 0;
            AddOtherGuild(603, "Taken", GuildJoinType.FreeJoin);
            LoadMyGuild();
            GuildWindow window = OpenPrefab<GuildWindow>("windowGuild");
            window.OpenWindow();
            EngineLoop.Frame();
            Before_GuildCreate create = OpenPrefab<Before_GuildCreate>("guildCreate");
            GuildSub_MakeGuildMark.makeMark.SetData(2, 3, 1);

            create.inputGuildName.text = "Taken";
            create.OnClickCheckName();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.False(create.createObj.activeSelf);

            create.inputGuildName.text = "Fresh";
            create.inputMessage.text = "welcome";
            create.OnClickCheckName();
            RunUntil(() => create.createObj.activeSelf);
            create.OnClickCreate();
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
        public void Raid_RankTabListsTheGuildAndMemberRankings()
        {
            server.seed.guildRaidMemberRanks.Add(new DefGRaidMemberRankInfo { accountUid = 10001, nickname = "Tester", level = 12, totalDamage = 12345678 });

            GuildRaidSub_RankInfo rankInfo = OpenPrefab<GuildRaidSub_RankInfo>("rankInfo");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());

            Assert.Equal(server.seed.guildRaidRanks.Count, rankInfo.scrollContent_Guild.itemCount);
            Assert.Equal(server.seed.guildRaidRanks[0].guildName, rankInfo.scrollContent_Guild.GetInstance(0).guildName.text);
            Assert.Equal(1, rankInfo.scrollContent_Member.itemCount);
            GuildRaidGuildMemberRankListItem member = rankInfo.scrollContent_Member.GetInstance(0);
            Assert.Equal("Lv.12 Tester", member.actorLvName.text);
            Assert.Equal("12M", member.dmgText.text);
        }

        [Fact]
        public void Raid_BattleWithTheRaidTeamOnTheFieldIsFoughtToItsResult()
        {
            ulong[] heroes = server.seed.heroes.Take(3).Select(hero => hero.heroUid).ToArray();
            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.GuildRaid, 0, heroes);
            RunUntil(() => !BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.GuildRaid, 0).IsEmpty());
            server.seed.guildRaidInfo.bossId = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GuildRaidBossMgr>().DataList.Keys.First();
            server.seed.guildRaidInfo.step = 1;
            server.seed.guildRaidInfo.bossHP = server.seed.guildRaidInfo.bossMaxHP = 1000000;
            server.seed.guildRaidInfo.remainCount = 3;
            GuildRaidMgr.Instance.TryGuildRaidInfo();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());

            EnterLobby();
            MainWindow prepare = UIMgr.OpenWindow(WindowType.guildRaidPrepare);
            RunUntil(() => prepare.isVisible);
            Assert.Equal(BattleTeamType.GuildRaid, BattleTeamMgr.Instance.currentTeamType);
            Touch(prepare, "Enter");
            RunUntil(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying);

            BattleStage_GuildRaid stage = Assert.IsType<BattleStage_GuildRaid>(BattleMgr.instance.GetCurrentStage());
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
            // the raid info the raid window asks again as it opens: the damage shown came off the boss, the try is used
            GuildRaidMgr.Instance.TryGuildRaidInfo();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal((1000000 - GuildRaidMgr.Instance.curBossInfo.bossHP).ToString(), result.dmg.text);
            Assert.Equal(2, GuildRaidMgr.Instance.remainCount);
        }

        [Fact]
        public void Siege_TheMasterRegistersAndTheSeasonsMatchTimeOffersTheStart()
        {
            LoadMyGuild();
            GuildSiegeStateUI stateUI = OpenPrefab<GuildSiegeStateUI>("stateUI");
            GuildWarMgr.Instance.TryGWarInfo();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            stateUI.Init();
            Assert.True(stateUI.joinBtnObj.activeSelf);

            stateUI.OnClickJoin();
            RunUntil(() => GuildWarMgr.Instance.seasonInfo.isRegister);

            Assert.False(stateUI.joinBtnObj.activeSelf);
            Assert.True(stateUI.startBtnObj.activeSelf);
            Assert.True(server.seed.gwarSeason.isRegister);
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
            GuildWindow window = OpenPrefab<GuildWindow>("windowGuild");
            window.OpenWindow();
            EngineLoop.Frame();

            // the option button of the prefab opens it
            GuildMgr.Instance.OpenGuildSubWindow(EGuildSubWinType.GuildOption);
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
            GuildWindow window = OpenPrefab<GuildWindow>("windowGuild");
            window.OpenWindow();
            EngineLoop.Frame();

            // the attendance reward button of the prefab opens it
            GuildMgr.Instance.OpenGuildSubWindow(EGuildSubWinType.AttendanceReward);
            Assert.True(window.subAttendReward.gameObject.activeSelf);
            Assert.Equal(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Check_Attendance_GuildMgr>().DataList.Count,
                window.subAttendReward.scrollContent.itemCount);
        }
    }
}
