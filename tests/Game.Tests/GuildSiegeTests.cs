using System.Collections.Generic;
using System.Linq;
using Xunit;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// The guild war's logs: the history's match logs and a match's plays in the detail window,
    /// through GuildWarMgr and the game server stand-in.
    /// </summary>
    public class GuildSiegeTests : ManagerFixture
    {
        // guild 612 attacked my guild (501) in match 7; its Raider beat my Tester at tower 1
        GuildSiegeSub_History OpenHistoryOfAnAttackOnMyGuild()
        {
            server.seed.otherGuilds.Add(new DefGuild { guildUid = 612, guildName = "Raiders", memberCount = 1, memberLimit = 30 });
            server.seed.gwarMatchLogs.Add(new DefGWarMatch { matchUid = 7, guildUid = 612, dGuildUid = 501, playResult = 1 });
            server.seed.gwarDefenders[501] = new List<DefGWarPlayer> { new DefGWarPlayer { accountUid = 10001, nickname = "Tester", level = 12, slot = 1 } };
            server.seed.gwarDefenders[612] = new List<DefGWarPlayer> { new DefGWarPlayer { accountUid = 20011, nickname = "Raider", level = 11, slot = 1 } };
            server.seed.gwarPlays.Add(new DefGWarPlay { accountUid = 20011, dAccountUid = 10001, kill = 3, playResult = 1 });
            Touch(GuildTests.OpenSiegeLobby(), "History");
            GuildSiegeSub_History history = (GuildSiegeSub_History)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeHistory);
            RunUntil(() => history.historyAttack.gameObject.activeSelf);
            return history;
        }

        // the shipped seed: my guild (501) may attack Walls (611), whose tower 1 Rival holds with his arena team; the
        // master registers, starts, picks Walls and attacks with himself, and the match's battle opens the siege window
        GuildSiegeDefenseTowerIcon OpenTheSiegeOfRivalsTower()
        {
            GuildSiegeLobbyWindow lobby = GuildTests.OpenSiegeLobby();
            Touch(lobby, "State/Join");
            RunUntil(() => lobby.stateUI.startBtnObj.activeSelf);
            Touch(lobby, "State/Start");
            GuildSiegeSub_AttackList attackList = (GuildSiegeSub_AttackList)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeAttackList);
            RunUntil(() => attackList.isVisible);
            Assert.Equal("Walls", attackList.attackInfoArray[0].guildName.text);
            Assert.False(attackList.attackInfoArray[1].gameObject.activeSelf);
            Touch(attackList, "Guilds/G0");
            GuildSiegeSub_OtherTower other = (GuildSiegeSub_OtherTower)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeOther);
            RunUntil(() => other.isVisible);
            Assert.Equal("Lv.11 Rival", other.guildSiegeUI.towerIconArray[0].levelNameText.text);
            Touch(other, "Attack");
            GuildSiegeSub_Member member = (GuildSiegeSub_Member)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeMember);
            RunUntil(() => member.isVisible);
            Touch(member.scrollContent.GetInstance(0).gameObject);
            Touch(member, "OK");

            GuildSiegeWindow siege = null;
            RunUntil(() => null != (siege = (GuildSiegeWindow)UIMgr.Instance.GetMainWindow(WindowType.guildSiege)) && siege.isVisible);
            // the pickers closed; the siege window shows Rival in his tower
            Assert.False(member.isVisible || attackList.isVisible || other.isVisible);
            Assert.Equal("Lv.11 Rival", siege.guildSiegeUI.towerIconArray[0].levelNameText.text);
            return siege.guildSiegeUI.towerIconArray[0];
        }

        GuildSiegeSub_BattleStart TouchRivalsTower()
        {
            Touch(OpenTheSiegeOfRivalsTower().gameObject);
            GuildSiegeSub_BattleStart start = null;
            RunUntil(() => null != (start = (GuildSiegeSub_BattleStart)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeBattleStart)) && start.gameObject.activeSelf);
            return start;
        }

        [Fact]
        public void Siege_ATouchedTowerOfMyAttackOpensItsBattleStart()
        {
            GuildSiegeSub_BattleStart start = TouchRivalsTower();

            Assert.True(start.myBattleInfo.gameObject.activeSelf);
            Assert.False(start.battleInfo.gameObject.activeSelf);
            Assert.Equal("Lv.11 Rival", start.myBattleInfo.attackMemberUI.levelNameText.text);
            Assert.Equal(1, start.myBattleInfo.deplymentGroupUI.meleeCount + start.myBattleInfo.deplymentGroupUI.rangeCount);
            Assert.True(start.myBattleInfo.emptyMsg.activeSelf);
        }

        [Fact]
        public void Siege_TheBattleStartOpensThePrepareWindowAgainstTheDefender()
        {
            Touch(TouchRivalsTower(), "Mine/Start");
            GuildSiegePrepareWindow prepare = null;
            RunUntil(() => null != (prepare = (GuildSiegePrepareWindow)UIMgr.Instance.GetMainWindow(WindowType.guildSiegePrepare)) && prepare.gameObject.activeSelf);

            Assert.Equal(20001ul, prepare.enemyUI.serialID);
            Assert.Equal("Rival", prepare.enemyUI.nameText.text);
            Assert.Equal(1, prepare.actorGroupUI.meleeCount + prepare.actorGroupUI.rangeCount);

            // the siege team (current once the window chose the siege map) enters and fights Rival's hero to the siege result
            Assert.Equal(BattleTeamType.GuildSiege, BattleTeamMgr.Instance.currentTeamType);
            // two hero cards of the window's list touched into its slots
            ScrollContent_ActorCardSlotUI list = prepare.transform.Find("Heroes/Scroll/Content").GetComponent<ScrollContent_ActorCardSlotUI>();
            RunUntil(() => 2 <= list.itemCount);
            BattleTests.TouchHeroCard(list, server.seed.heroes[0].heroUid);
            BattleTests.TouchHeroCard(list, server.seed.heroes[1].heroUid);
            Assert.Equal(2, BattleTeamMgr.GetCurrentBattleTeam().GetValidMemberCount());
            BattleHandle.GetCurrentBattleHandler<BattleHandle_GuildSiege>().battleControl.SetUser_AutoBattle(true);
            Touch(prepare, "Enter");
            int enemies = 0;
            GuildSiegeResultWindow result = null;
            for (int i = 0; i < 60000 && (null == result || !result.isVisible); ++i)
            {
                UnityEngine.EngineLoop.Frame();
                BattleStage stage = BattleMgr.instance.GetCurrentStage();
                if (stage is BattleStage_GuildSiege)
                    enemies = System.Math.Max(enemies, stage.GetActorList(ActorType.Enemy).Count);
                result = UnityEngine.Object.FindObjectOfType<GuildSiegeResultWindow>();
                if (0 == i % 20)
                    System.Threading.Thread.Sleep(1);
            }
            Assert.Equal(1, enemies);
            Assert.True(result.isVisible);
            // the result shows the match with the won play: its points, its damage, Rival's fallen hero as my kill
            string points = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_GuildWarGrade>(1).WinConquerPoint.ToString();
            RunUntil(() => points == result.guildPointText.text);
            Assert.True(0 < int.Parse(result.damageText.text));
            Assert.Equal("1", result.playerGroup.txtKillCount.text);
            // both sides' teams: my two heroes, Rival's one of Walls
            Assert.Equal(new[] { server.seed.heroes[0].heroId, server.seed.heroes[1].heroId }.OrderBy(id => id),
                result.playerGroup.comBattleActorSlotGroup.actorSlotArray.Take(2).Select(slot => slot.slotData.actorID).OrderBy(id => id));
            Assert.Equal(server.seed.pvpPlayers.Find(p => 20001 == p.accountUid).heros[0].heroId, result.enemyGroup.comBattleActorSlotGroup.actorSlotArray[0].slotData.actorID);
            Assert.Equal("Lv.11 Rival", result.enemyGroup.txtPlayerName.text);
            Assert.Equal("Walls", result.enemyGroup.txtGuildName.text);
            // its return button leads back to the lobby, where the siege lobby opens
            Touch(result, "Guild");
            RunUntil(() => UIMgr.Instance.GetMainWindow(WindowType.guildSiegeLobby).isVisible && null == UnityEngine.Object.FindObjectOfType<LoadScene>());

            // the history's defense tab (the guilds that defended against us) lists the match, its detail my play
            Touch(UIMgr.Instance.GetMainWindow(WindowType.guildSiegeLobby), "History");
            GuildSiegeSub_History history = (GuildSiegeSub_History)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeHistory);
            RunUntil(() => history.isVisible);
            Touch(history, "Tabs/Defense");
            RunUntil(() => history.historyDefense.gameObject.activeSelf && 1 == history.historyDefense.scrollContent.itemCount);
            Assert.Equal("Walls", history.historyDefense.scrollContent.GetInstance(0).guildName.text);
            Touch(history.historyDefense.scrollContent.GetInstance(0), "Detail");
            GuildSiegeSub_DefenseDetailInfo detail = null;
            RunUntil(() => null != (detail = (GuildSiegeSub_DefenseDetailInfo)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeDefenseDetailInfo)) && 1 == detail.scrollContent.itemCount);
            GuildSiegeBattleDetailListItem row = detail.scrollContent.GetInstance(0);
            Assert.Equal("Tester", row.attackInfo.actorName.text);
            Assert.Equal("1", row.attackInfo.killCountText.text);
            Assert.Equal("Rival", row.defenseInfo.actorName.text);

            // the win raised my guild's season score and my siege points
            Touch(detail, "Close");
            Touch(history, "Tabs/Rank");
            RunUntil(() => history.historyRank.myRanking.gameObject.activeSelf && points == history.historyRank.myRanking.guildScore.text);
            Touch(history, "Tabs/Contribute");
            GuildSiegeContributeListItem mine = null;
            RunUntil(() => 1 == history.historyContribute.scrollContent.itemCount && null != (mine = history.historyContribute.scrollContent.GetInstance(0)));
            Assert.Equal(new[] { "Tester", points }, new[] { mine.nameText.text, mine.percentText.text });
            // and the guild's history holds a row of it over the seed's
            // (Back from the history and the siege lobby to the lobby, then its guild building)
            GameMgr.OnEscapeFunc();
            GameMgr.OnEscapeFunc();
            GuildWindow guild = GuildTests.OpenGuild();
            LocalizeMgr.ChangeLanguage(LanguageType.English, false);
            Touch(guild, "After/Tabs/History");
            RunUntil(() => 2 == guild.guildJoinAfter.guildHistory.scrollContent.itemCount);
            Assert.Equal("Attack on Walls won", guild.guildJoinAfter.guildHistory.scrollContent.GetInstance(0).historyText.text);
        }

        [Fact]
        public void Lobby_ReopenedKeepsTheAttackUnderWay()
        {
            // my registered guild attacks Walls, whose tower 1 I fought; Avenger holds its tower 2 (seed)
            server.seed.gwarSeason.isRegister = true;
            server.seed.gwarAttack = new DefGWarMatch { matchUid = 42, guildUid = 501, dGuildUid = 611, entry = 1 };
            server.seed.gwarAttackers.Add(10001);
            server.seed.gwarPlays.Add(new DefGWarPlay { accountUid = 10001, dAccountUid = 20001, kill = 1, playResult = 1 });

            GuildSiegeLobbyWindow lobby = GuildTests.OpenSiegeLobby();
            RunUntil(() => 42ul == GuildWarMgr.Instance.curGWarInfo.matchSerial);

            Assert.True(GuildWarMgr.Instance.curGWarInfo.IsRunningWar());
            Assert.False(GuildWarMgr.Instance.curGWarInfo.IsAbleNextMatch());
            Assert.Equal("Walls", GuildWarMgr.Instance.curGWarInfo.attackInfo.defenseGuildInfo.guildName);

            // the siege lobby closed and opened again from the guild window: its start leads back to the match's siege
            // window, whose second tower opens its battle start and the prepare window against Avenger
            Touch(lobby, "Close");
            RunUntil(() => !lobby.isVisible);
            Touch(UnityEngine.Object.FindObjectOfType<GuildWindow>(), "After/Siege");
            RunUntil(() => lobby.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.True(lobby.stateUI.startBtnObj.activeSelf);
            Touch(lobby, "State/Start");
            GuildSiegeWindow siege = null;
            RunUntil(() => null != (siege = (GuildSiegeWindow)UIMgr.Instance.GetMainWindow(WindowType.guildSiege)) && siege.isVisible);
            Touch(siege.guildSiegeUI.towerIconArray[1].gameObject);
            GuildSiegeSub_BattleStart start = null;
            RunUntil(() => null != (start = (GuildSiegeSub_BattleStart)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeBattleStart)) && start.gameObject.activeSelf);
            Touch(start, "Mine/Start");
            GuildSiegePrepareWindow prepare = null;
            RunUntil(() => null != (prepare = (GuildSiegePrepareWindow)UIMgr.Instance.GetMainWindow(WindowType.guildSiegePrepare)) && prepare.gameObject.activeSelf);
            Assert.Equal(20002ul, prepare.enemyUI.serialID);
        }

        [Fact]
        public void History_ListsTheMatchesOtherGuildsAttackedUsIn()
        {
            // my guild of two with their siege points this week, as the login brings them
            server.seed.guildMembers[0].gwarPoint = 30;
            server.seed.guildMembers.Add(new DefGuildMember { accountUid = 10002, nickname = "Ally", level = 9, gwarPoint = 120 });
            LoginAgain();
            GuildSiegeSub_History history = OpenHistoryOfAnAttackOnMyGuild();

            Assert.False(history.historyDefense.gameObject.activeSelf);
            GuildSiegeBattleListItem row = history.historyAttack.scrollContent.GetInstance(0);
            Assert.Equal("Raiders", row.guildName.text);
            Assert.True(row.winObj.activeSelf);

            // the rank tab: the seed's current season (my guild first, its row also as my ranking), then the last one
            Touch(history, "Tabs/Rank");
            GuildSiegeHistory_Rank rank = history.historyRank;
            RunUntil(() => rank.gameObject.activeSelf && 2 == rank.scrollContent.itemCount);
            Assert.Equal(0, rank.toggleGroup.selectedIndex);
            Assert.False(rank.emptyMsg.activeSelf);
            Assert.Equal(new[] { "Testers (0)", "Walls (0)" }, Enumerable.Range(0, 2).Select(i => rank.scrollContent.GetInstance(i).guildName.text));
            Assert.True(rank.myRanking.gameObject.activeSelf);
            Assert.Equal("Testers (0)", rank.myRanking.guildName.text);
            // its season timer: the hours of the day, minutes and seconds to the season's end in 2099, the whole days
            // left out (as of its last tick: what is left less the time shown is whole days, give or take a few seconds)
            long[] hms = rank.seasonTimer.limitTimeText.text.Split(':').Select(long.Parse).ToArray();
            Assert.InRange(hms[0], 0, 23);
            Assert.InRange((server.seed.gwarSeason.seasonEnd - GameTime.Time - (hms[0] * 3600 + hms[1] * 60 + hms[2]) + 5) % 86400, 0, 10);
            Touch(rank, "Season/Last");
            RunUntil(() => 2 == rank.scrollContent.itemCount && "Walls (0)" == rank.scrollContent.GetInstance(0).guildName.text);
            Assert.Equal(1, rank.toggleGroup.selectedIndex);
            Assert.Equal("120", rank.scrollContent.GetInstance(0).guildScore.text);
            Assert.Equal("80", rank.myRanking.guildScore.text);

            // the contribute tab: my guild's members, most points first, the top one the full bar
            Touch(history, "Tabs/Contribute");
            GuildSiegeHistory_Contribute contribute = history.historyContribute;
            RunUntil(() => contribute.gameObject.activeSelf && 2 == contribute.scrollContent.itemCount);
            Assert.False(contribute.emptyMsg.activeSelf);
            GuildSiegeContributeListItem top = contribute.scrollContent.GetInstance(0), next = contribute.scrollContent.GetInstance(1);
            Assert.Equal(new[] { "Ally", "120" }, new[] { top.nameText.text, top.percentText.text });
            Assert.True(top.rankUI.ranker1.activeSelf);
            Assert.Equal(new[] { "Tester", "30" }, new[] { next.nameText.text, next.percentText.text });
            Assert.Equal(0.25f, next.contributeBarImage.fillAmount);
        }

        [Fact]
        public void History_ARowOpensItsMatchWithThePlaysFought()
        {
            GuildSiegeSub_History history = OpenHistoryOfAnAttackOnMyGuild();

            Touch(history.historyAttack.scrollContent.GetInstance(0), "Detail");
            GuildSiegeSub_DefenseDetailInfo detail = null;
            RunUntil(() => null != (detail = (GuildSiegeSub_DefenseDetailInfo)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeDefenseDetailInfo)) && 1 == detail.scrollContent.itemCount);

            Assert.Equal("Raiders", detail.leftGuildName.text);
            Assert.Equal("Testers", detail.rightGuildName.text);
            Assert.False(detail.emptyMsg.activeSelf);
            GuildSiegeBattleDetailListItem play = detail.scrollContent.GetInstance(0);
            Assert.Equal("Raider", play.attackInfo.actorName.text);
            Assert.Equal("3", play.attackInfo.killCountText.text);
            Assert.Equal("Tester", play.defenseInfo.actorName.text);
        }

        [Fact]
        public void History_DefenseTabMarksTheGuildWeBeatAsLost()
        {
            // my guild (501) attacked Walls (611) in match 8 and won
            server.seed.gwarMatchLogs.Add(new DefGWarMatch { matchUid = 8, guildUid = 501, dGuildUid = 611, playResult = 1 });
            Touch(GuildTests.OpenSiegeLobby(), "History");
            GuildSiegeSub_History history = (GuildSiegeSub_History)UIMgr.Instance.GetSubWindow(SubWindowType.guildSiegeHistory);
            RunUntil(() => history.isVisible);
            Touch(history, "Tabs/Defense");
            RunUntil(() => history.historyDefense.gameObject.activeSelf && 1 == history.historyDefense.scrollContent.itemCount);

            GuildSiegeBattleListItem row = history.historyDefense.scrollContent.GetInstance(0);
            Assert.Equal("Walls", row.guildName.text);
            Assert.True(row.LoseObj.activeSelf);
            Assert.False(row.winObj.activeSelf);
        }
    }
}
