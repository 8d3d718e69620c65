using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// The game modes after the login: the scenario map and its first clear, the endless tower's
    /// floors, battle, season and success rank window, the daily dungeon's battle, the arena's opponents, records, rankings and tickets, the ancient god raid, the explorations and their batch clear.
    /// </summary>
    public class ModeTests : ManagerFixture
    {
        [Fact]
        public void Adventure_SelectedMapShowsItsRewardsAndItsFirstWinOpensTheFirstClearReward()
        {
            GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(server.seed.lastMapId);
            Assert.False(AdventureDataMgr.Instance.IsClearMap(map.ID));
            bool selected = false;
            AdventureDataMgr.eventSelectedMap += () => selected = true;

            // from the lobby: the adventure building, the first scenario, the map's row
            AdventureInfoWindow maps = BattleTests.OpenScenarioMaps();
            Touch(maps.scenarioMapList.mapListScrollRect.content.GetComponent<ScrollContent_ScenarioMapListItem>().GetInstance(AdventureDataMgr.GetMapList(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario>(AdventureDataMgr.Instance.selectedScenarioID)).FindIndex(m => m.ID == map.ID)).gameObject);

            Assert.True(selected);
            Assert.Equal(map.ID, BattleHandle.GetCurrentBattleHandler<BattleHandle_Scenario>().curMapID);
            ScenarioMapInfo mapInfo = maps.mapInfo;
            Assert.True(mapInfo.gameObject.activeSelf);
            Assert.Equal(map.RewardGold.ToString(), mapInfo.goldText.text);
            Assert.Equal(map.EnterStamina.ToString(), mapInfo.staminaText.text);

            // the first win of the map marks it cleared and leaves its first clear reward to show;
            // a second win does not
            AdventureDataMgr.Instance.firstClearMapID = 0;
            BattleHandle.GetCurrentBattleHandler<BattleHandle>().DoFinishBattle(BattleFinishType.Win);
            Assert.True(AdventureDataMgr.Instance.IsClearMap(map.ID));
            Assert.Equal(map.ID, AdventureDataMgr.Instance.firstClearMapID);

            AdventureDataMgr.Instance.firstClearMapID = 0;
            BattleHandle.GetCurrentBattleHandler<BattleHandle>().DoFinishBattle(BattleFinishType.Win);
            Assert.Equal(0, AdventureDataMgr.Instance.firstClearMapID);
        }

        [Fact]
        public void EndlessTower_FloorsOpenUpToTheOneAfterTheClearedFloor()
        {
            EndlessTowerDataMgr mgr = EndlessTowerDataMgr.Instance;
            mgr.SetDifficulty(GDE_DifficultyType.Normal);
            int cleared = server.seed.endlessTower.clearFloors[0];

            Assert.Equal(cleared, mgr.GetClearFloor(GDE_DifficultyType.Normal));
            Assert.True(mgr.IsOpenFloor(cleared + 1));
            Assert.False(mgr.IsOpenFloor(cleared + 2));
            Assert.False(mgr.SelectFloor(cleared + 2));
        }

        [Fact]
        public void EndlessTower_EndedSeasonClearsTheFloorsAndMovesOnAMonth()
        {
            EndlessTowerDataMgr mgr = EndlessTowerDataMgr.Instance;
            long ended = GameTime.Time - 10;
            S2C_UserState state = new S2C_UserState();
            state.endlessTower = new DefPlayerEndlessTower { seasonReset = ended };
            state.endlessTower.clearFloors.AddRange(new[] { 7, 2, 0 });
            mgr.Recv_UserState(state);
            bool reset = false;
            EndlessTowerDataMgr.eventResetMonthly += () => reset = true;

            Assert.True(mgr.CheckResetMonthly());

            Assert.True(reset);
            Assert.Equal(0, mgr.GetClearFloor(GDE_DifficultyType.Normal));
            Assert.Equal(System.DateTimeOffset.FromUnixTimeSeconds(ended).AddMonths(1).ToUnixTimeSeconds(), mgr.seasonResetTime);
            Assert.False(mgr.CheckResetMonthly());
        }

        [Fact]
        public void Arena_MatchListIsAskedOnFirstShowAndShown()
        {
            // the single arena's battle button opens its prepare window, whose match list asks the opponents as it first shows
            Touch(OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena), "Battle");
            MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.singleArenaPrepare);
            ScrollContent_ArenaMatchListItem content = prepare.transform.Find("Matches/Scroll/Content").GetComponent<ScrollContent_ArenaMatchListItem>();
            RunUntil(() => server.seed.pvpPlayers.Count == content.itemCount);

            Assert.Equal(server.seed.pvpPlayers.Select(p => p.nickname), content.GetComponentsInChildren<ArenaMatchListItem>().Select(item => item.nickNameText.text));
            Assert.Equal(server.seed.pvp.score.ToString(), prepare.transform.Find("Matches/MyScore").GetComponent<Text>().text);
        }

        [Fact]
        public void Arena_PickedOpponentAndRevengeRecordBringTheirTeams()
        {
            ArenaMatchListData picked = null;
            ArenaRecordListData record = null;
            BattleActorDataGroup team = null;
            System.Action<ArenaMatchListData, BattleActorDataGroup> onMatch = (data, group) => { picked = data; team = group; };
            System.Action<ArenaRecordListData, BattleActorDataGroup> onRecord = (data, group) => { record = data; team = group; };
            BattleHandle_Arena.eventSelectedMatchData += onMatch;
            BattleHandle_Arena.eventSelectedRecordData += onRecord;
            try
            {
                // the single arena window's battle button, the prepare window's first opponent's select button
                MainWindow window = OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena);
                Touch(window, "Battle");
                MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.singleArenaPrepare);
                ScrollContent_ArenaMatchListItem rows = prepare.transform.Find("Matches/Scroll/Content").GetComponent<ScrollContent_ArenaMatchListItem>();
                RunUntil(() => 0 < rows.itemCount);
                Touch(rows.GetInstance(0), "Select");
                RunUntil(() => null != picked);
                Assert.Equal(server.seed.pvpPlayers[0].nickname, picked.nickName);
                Assert.Equal(server.seed.pvpPlayers[0].heros[0].heroId, team.GetActor(0).actorID);

                // closed; the arena window's records tab, a record's revenge button: the prepare window again, on that opponent
                Touch(prepare, "Close");
                RunUntil(() => !prepare.isVisible);
                Touch(window, "Ranks/Tabs/Records");
                ScrollContent_ArenaRecordListItem records = window.transform.Find("Ranks/Records/Content").GetComponent<ScrollContent_ArenaRecordListItem>();
                RunUntil(() => 0 < records.itemCount);
                Touch(records.GetInstance(0), "Revenge");
                RunUntil(() => null != record && prepare.isVisible);
                DefPVPHistoryInfo history = server.seed.pvpHistory[(int)GDE_MapType.Arena].Find(h => h.historyUid == record.recordSerialID);
                Assert.Equal(history.nickname, record.enemyNickName);
                Assert.True(SingleArenaPrepareWindow.isRevengeMode);
                Assert.Equal(server.seed.pvpPlayers.Find(p => p.accountUid == history.enemyUid).heros[0].heroId, team.GetActor(0).actorID);

                FightRevenge(prepare, GDE_MapType.Arena, WindowType.singleArenaResult, WindowType.singleArena, records);
            }
            finally
            {
                BattleHandle_Arena.eventSelectedMatchData -= onMatch;
                BattleHandle_Arena.eventSelectedRecordData -= onRecord;
            }
        }

        [Fact]
        public void ArenaMinor_RevengeRecordOpensThePrepareOnThatOpponent()
        {
            ArenaRecordListData record = null;
            BattleActorDataGroup team = null;
            System.Action<ArenaRecordListData, BattleActorDataGroup> onRecord = (data, group) => { record = data; team = group; };
            BattleHandle_ArenaMinor.eventSelectedRecordData += onRecord;
            try
            {
                // the minor arena window's records tab, a record's revenge button: its prepare window, on that opponent
                MainWindow window = OpenArena("ArenaMinor", WindowType.singleArenaMinor, BattleTeamType.SingleArenaMinor);
                Touch(window, "Ranks/Tabs/Records");
                ScrollContent_ArenaRecordListItem records = window.transform.Find("Ranks/Records/Content").GetComponent<ScrollContent_ArenaRecordListItem>();
                RunUntil(() => 0 < records.itemCount);
                Touch(records.GetInstance(0), "Revenge");
                MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.singleArenaMinorPrepare);
                RunUntil(() => null != record && prepare.isVisible);
                DefPVPHistoryInfo history = server.seed.pvpHistory[(int)GDE_MapType.ArenaMinor].Find(h => h.historyUid == record.recordSerialID);
                Assert.Equal(history.nickname, record.enemyNickName);
                Assert.True(SingleArenaMinorPerpareWindow.isRevengeMode);
                Assert.Equal(server.seed.pvpPlayers.Find(p => p.accountUid == history.enemyUid).heros[0].heroId, team.GetActor(0).actorID);

                FightRevenge(prepare, GDE_MapType.ArenaMinor, WindowType.singleArenaMinorResult, WindowType.singleArenaMinor, records);

                // its battle button: the prepare window still shows the opponent fought (the client keeps its pick after a
                // finish), and its enter starts a battle on that opponent
                Touch(window, "Battle");
                RunUntil(() => prepare.isVisible);
                Assert.Equal(history.nickname, ((SingleArenaMinorPerpareWindow)prepare).selectedEnemyInfo.enemyAccount.nickNameText.text);
                Touch(prepare, "Enter");
                Assert.True(BattleStarts());

                // a new start of the game: the minor arena's record stays spent; the single arena's records hold only its
                // own, its revenge open
                LoginAgain();
                window = OpenArena("ArenaMinor", WindowType.singleArenaMinor, BattleTeamType.SingleArenaMinor);
                Touch(window, "Ranks/Tabs/Records");
                records = window.transform.Find("Ranks/Records/Content").GetComponent<ScrollContent_ArenaRecordListItem>();
                RunUntil(() => 0 < records.itemCount);
                Assert.False(records.GetInstance(0).revengeBtn.interactable);
                window = OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena);
                Touch(window, "Ranks/Tabs/Records");
                records = window.transform.Find("Ranks/Records/Content").GetComponent<ScrollContent_ArenaRecordListItem>();
                RunUntil(() => 0 < records.itemCount && !NetworkMgr.GetInstance().isRequestingStatus());
                Assert.Equal(server.seed.pvpHistory[(int)GDE_MapType.Arena].Count, records.itemCount);
                Assert.True(records.GetInstance(0).revengeBtn.interactable);
            }
            finally
            {
                BattleHandle_ArenaMinor.eventSelectedRecordData -= onRecord;
            }
        }

        [Theory]
        [InlineData("Arena", WindowType.singleArena, BattleTeamType.SingleArena, WindowType.singleArenaDefense, BattleTeamType.SingleArenaDefense)]
        public void Arena_DefenseWindowSavesTheDefenseTeam(string _entry, WindowType _window, BattleTeamType _team, WindowType _defense, BattleTeamType _defense_team)
        {
            // the arena window's defense button: its defense team is the one the window forms
            Touch(OpenArena(_entry, _window, _team), "Defense");
            MainWindow defense = UIMgr.Instance.GetMainWindow(_defense);
            RunUntil(() => defense.isVisible);
            Assert.Equal(_defense_team, BattleTeamMgr.Instance.currentTeamType);
            Assert.False(defense.transform.Find("Deploy").gameObject.activeSelf);

            // a hero card dragged onto the first slot; the save button shows and saves the team
            ScrollContent_ActorCardSlotUI list = defense.transform.Find("Heroes/Scroll/Content").GetComponent<ScrollContent_ActorCardSlotUI>();
            RunUntil(() => 0 < list.itemCount);
            ulong hero = list.GetInstance(0).slotData.actorData.actorSerialID;
            BattleTests.Drag(list.GetInstance(0).gameObject, defense.transform.Find("Team/Slot0/Card").gameObject);
            BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(_defense_team, 0);
            RunUntil(() => 1 == team.GetValidMemberCount());
            Assert.Equal(hero, team.GetMember(0).actorSerialID);
            Assert.True(defense.transform.Find("Deploy").gameObject.activeSelf);
            Touch(defense, "Deploy");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(hero, team.GetMember(0).actorSerialID);
            Assert.Equal(0, BattleTeamMgr.Instance.GetBattleTeam(_team, 0).GetValidMemberCount());

            // a new start of the game: the defense window opened again shows the saved hero in its slot
            LoginAgain();
            Touch(OpenArena(_entry, _window, _team), "Defense");
            defense = UIMgr.Instance.GetMainWindow(_defense);
            RunUntil(() => defense.isVisible);
            Assert.Equal(hero, defense.transform.Find("Team/Slot0/Card").GetComponent<ActorCardSlotUI>().slotData.actorData?.actorSerialID);
        }

        /// <summary>
        /// From the lobby, the arena select pop-up's entry touched: the arena's window (its map chosen, its team current).
        /// </summary>
        internal static MainWindow OpenArena(string _entry, WindowType _window, BattleTeamType _team)
        {
            TouchBuilding(EnterLobby(), "Arena");
            SubWindow select = UIMgr.Instance.GetSubWindow(SubWindowType.selectArena);
            RunUntil(() => select.isVisible);
            Touch(select, _entry);
            MainWindow window = UIMgr.Instance.GetMainWindow(_window);
            RunUntil(() => window.isVisible);
            Assert.Equal(_team, BattleTeamMgr.Instance.currentTeamType);
            return window;
        }

        /// <summary>
        /// The team arenas' prepare window: three heroes of its list touched into the first team's slots, the second
        /// and third dragged on to the first slots of the second and third teams; then its enter button.
        /// </summary>
        static void FormThreeTeamsAndEnter(WindowType _prepare)
        {
            MainWindow prepare = UIMgr.Instance.GetMainWindow(_prepare);
            ScrollContent_ActorCardSlotUI list = prepare.transform.Find("Heroes/Content").GetComponent<ScrollContent_ActorCardSlotUI>();
            RunUntil(() => 3 <= list.itemCount);
            // a hero touched into the team leaves the list: the next one comes first
            for (int i = 0; i < 3; ++i)
                Touch(list.GetInstance(0).gameObject);
            for (int i = 1; i < 3; ++i)
                BattleTests.Drag(prepare.transform.Find("Team/G0/BG" + i).gameObject, prepare.transform.Find("Team/G" + i + "/BG0").gameObject);
            Assert.All(new[] { 0, 1, 2 }, team => Assert.Single(BattleTeamMgr.GetCurrentBattleTeam().GetTeamActorData(team), actor => null != actor));
            Touch(prepare, "Enter");
        }

        /// <summary>
        /// The grade UI's mark shows the sprite of the grade's tier.
        /// </summary>
        internal static void AssertGradeShown(int _grade, ArenaGradeUI _ui)
        {
            Assert.Same(_ui.gradeList[_ui.GetGradeImageIndex(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ArenaGrade>(_grade).InName)].gradeSprite, _ui.gradeMark.sprite);
        }

        /// <summary>
        /// The grade-up pop-up's up effect shows the new grade and score of the arena just fought.
        /// </summary>
        static void AssertGradeUpShown(int _grade, int _score)
        {
            ArenaGradeUI ui = Object.FindObjectOfType<SubWindow_ArenaGradeUp>().gradeUP.arenaGrade;
            AssertGradeShown(_grade, ui);
            Assert.Equal(_score.ToString(), ui.textScore.text);
        }

        /// <summary>
        /// The single arena's window from the lobby; its battle button, the arena's own team formed in the prepare window,
        /// the match list's first opponent and the prepare window's enter, fought to the result.
        /// </summary>
        void RunSingleArenaBattle(GDE_MapType _type, string _entry, BattleTeamType _team, WindowType _window, WindowType _prepare, WindowType _result, System.Action _on_frame = null)
        {
            MainWindow window = OpenArena(_entry, _window, _team);
            RunArenaBattle<BattleStage_Arena>(_type, () => Touch(window, "Battle"), _prepare, () =>
            {
                MainWindow prepare = UIMgr.Instance.GetMainWindow(_prepare);
                BattleTests.FormTeam(prepare, 3);
                ScrollContent_ArenaMatchListItem rows = prepare.transform.Find("Matches/Scroll/Content").GetComponent<ScrollContent_ArenaMatchListItem>();
                RunUntil(() => 0 < rows.itemCount);
                Touch(rows.GetInstance(0), "Select");
                RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
                AssertGradeShown(server.seed.pvpPlayers[0].grade, prepare.GetComponentInChildren<PVPUI_AccountInfo>().gradeUI);
                AssertGradeShown(server.seed.pvpPlayers[0].grade, prepare.GetComponentInChildren<ArenaPrepare_MatchMiniInfo>().gradeUI);
                Touch(prepare, "Enter");
            }, _result, null, _on_frame);
        }

        /// <summary>
        /// The revenge in the prepare window fought on auto to its result and back to its arena window: the arena's
        /// records hold the record once, its revenge spent.
        /// </summary>
        static void FightRevenge(MainWindow _prepare, GDE_MapType _arena, WindowType _result, WindowType _window, ScrollContent_ArenaRecordListItem _records)
        {
            BattleTests.FormTeam(_prepare, 3);
            BattleHandle.GetBattleHandler(_arena).battleControl.SetUser_AutoBattle(true);
            Touch(_prepare, "Enter");
            MainWindow result = UIMgr.Instance.GetMainWindow(_result);
            RunFrames(() => result.isVisible, 60000);
            BackToLobby(result, "Arena", _window);
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(1, _records.itemCount);
            Assert.False(_records.GetInstance(0).revengeBtn.interactable);
        }

        /// <summary>
        /// The result window's button leads back to the lobby, where the window it names opens.
        /// </summary>
        static void BackToLobby(WindowUI _result, string _button, WindowType _opened)
        {
            Touch(_result, _button);
            RunUntil(() => UIMgr.Instance.GetMainWindow(_opened).isVisible && null == Object.FindObjectOfType<LoadScene>());
        }

        /// <summary>
        /// Goes to the arena's prepare window, presses enter there, and lets the battle run on auto
        /// until the result window opens; gives the actor ids of the enemies that stood on the field
        /// (and adds to _players each line-up of my heroes that stood on it, as their serials); _on_frame runs after each frame of the battle.
        /// </summary>
        HashSet<int> RunArenaBattle<TStage>(GDE_MapType _type, System.Action _to_prepare, WindowType _prepare, System.Action _enter, WindowType _result, List<ulong[]> _players = null, System.Action _on_frame = null)
        {
            BattleHandle.GetBattleHandler(_type).battleControl.SetUser_AutoBattle(true);
            var opened = new List<WindowType>();
            var enemies = new HashSet<int>();
            System.Action<WindowType> onOpen = type => opened.Add(type);
            UIMgr.eventOpenWindow += onOpen;
            try
            {
                _to_prepare();
                RunUntil(() => opened.Contains(_prepare));
                _enter();
                for (int i = 0; i < 60000 && !opened.Contains(_result); ++i)
                {
                    EngineLoop.Frame();
                    if (null != BattleMgr.instance.GetCurrentStage())
                    {
                        enemies.UnionWith(BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Enemy).Select(actor => actor.actorID));
                        ulong[] players = BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Player).Select(actor => actor.actorServerSerial).ToArray();
                        if (null != _players && 0 < players.Length && (0 == _players.Count || !_players[_players.Count - 1].SequenceEqual(players)))
                            _players.Add(players);
                        _on_frame?.Invoke();
                    }
                    if (0 == i % 20)
                        System.Threading.Thread.Sleep(1);
                }
                Assert.IsType<TStage>(BattleMgr.instance.GetCurrentStage());
                Assert.Contains(_result, opened);
                Assert.Equal(NetState.Lobby, NetworkMgr.GetInstance().CurrentState);
                return enemies;
            }
            finally
            {
                UIMgr.eventOpenWindow -= onOpen;
            }
        }

        /// <summary>
        /// What an arena battle UI view shows while its UI is on: the two names and the lowest fill each HP bar had.
        /// </summary>
        sealed class ArenaBattleUISeen
        {
            public string player, enemy, round;
            public float playerHP = 2f, enemyHP = 2f, firstPlayerHP = -1f, firstEnemyHP = -1f;

            public void Read(string _view)
            {
                GameObject root = GameObject.Find(_view);
                Transform ui = null == root ? null : root.transform.Find("UI");
                if (null == ui || !ui.gameObject.activeInHierarchy)
                    return;
                player = ui.Find("Player/Name").GetComponent<Text>().text;
                enemy = ui.Find("Enemy/Name").GetComponent<Text>().text;
                float playerFill = ui.Find("Player/HP/Front").GetComponent<Image>().fillAmount, enemyFill = ui.Find("Enemy/HP/Front").GetComponent<Image>().fillAmount;
                if (firstPlayerHP < 0f && 0 < BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Enemy).Count)
                {
                    firstPlayerHP = playerFill;
                    firstEnemyHP = enemyFill;
                }
                playerHP = Mathf.Min(playerHP, playerFill);
                enemyHP = Mathf.Min(enemyHP, enemyFill);
                Text round = ui.Find("Round")?.GetComponent<Text>();
                if (null != round && round.enabled && !string.IsNullOrEmpty(round.text))
                    this.round = round.text;
            }

            /// <summary>
            /// My name and the opponent's, both bars full as the teams stand, and the losing side's bar gone down.
            /// </summary>
            public void AssertShown(string _enemy, bool _won)
            {
                Assert.Equal(AccountMgr.Instance.nickName, player);
                Assert.Equal(_enemy, enemy);
                Assert.Equal(1f, firstPlayerHP);
                Assert.Equal(1f, firstEnemyHP);
                Assert.True((_won ? enemyHP : playerHP) < 1f);
            }
        }

        [Fact]
        public void LobbyTeamWindow_OpenedAfterAnArenaEditsTheNormalTeamAgain()
        {
            OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena);
            Touch(Object.FindObjectOfType<LobbyUI>(), "Team");
            RunUntil(() => UIMgr.Instance.GetMainWindow(WindowType.lobbyBattleTeam).isVisible);
            Assert.Equal(BattleTeamType.Normal, BattleTeamMgr.Instance.currentTeamType);
        }

        [Fact]
        public void Arena_WindowsRankListShowsTheRankedPlayersNameLevelGradeAndScore()
        {
            SingleArenaWindow window = (SingleArenaWindow)OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena);
            ScrollContent_ArenaRankListItem rows = window.transform.Find("Ranks/Top/Content").GetComponent<ScrollContent_ArenaRankListItem>();
            RunUntil(() => 0 < rows.itemCount);
            ArenaRankListItem row = rows.GetInstance(0);
            DefPVPRank top = server.seed.pvpRanks.OrderBy(rank => rank.rank).First();
            Assert.StartsWith("Lv." + top.level + " " + top.nickname, row.userInfoText.text);
            Assert.Equal(LocalizeMgr.GetLocalizeString(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ArenaGrade>(top.grade).InName), row.gradeText.text);
            Assert.NotEqual("", row.gradeText.text);
            AssertGradeShown(top.grade, row.arenaGradeUI);
            Assert.Equal(top.score.ToString(), row.arenaScore.text);
        }

        [Fact]
        public void Arena_BattleResultShowsTheServersNewScoreAndGrade()
        {
            BattleHandle_Arena handle = (BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena);
            // 20 points below the top of bronze 1 (grade 2): a win moves the server's record into bronze 2
            server.seed.pvp.score = 1390;
            int play = handle.playCount;
            int win = handle.winCount;
            handle.TryPVPMatchList_First();
            bool gradeUp = false;
            System.Action<SubWindowType> onSub = type => gradeUp |= SubWindowType.arenaGradeUp == type;
            UIMgr.eventOpenSubWindow += onSub;

            int tickets = AccountMgr.Instance.arenaTicket;
            var seen = new ArenaBattleUISeen();
            RunSingleArenaBattle(GDE_MapType.Arena, "Arena", BattleTeamType.SingleArena, WindowType.singleArena, WindowType.singleArenaPrepare, WindowType.singleArenaResult,
                () => seen.Read("battleUI_Arena"));
            Assert.Equal(tickets - 1, AccountMgr.Instance.arenaTicket);
            UIMgr.eventOpenSubWindow -= onSub;

            bool won = BattleFinishType.Win == handle.lastBattleFinishType;
            // the battle UI view showed both names and HP bars
            seen.AssertShown(server.seed.pvpPlayers[0].nickname, won);
            Assert.Equal(won ? 1410 : 1370, handle.curScore);
            Assert.Equal(1390, handle.lastScore);
            Assert.Equal(won ? 3 : 2, handle.curGrade);
            // ranked by the new score: above the seed's first (1400) after a win
            Assert.Equal(won ? 1 : 2, handle.curRank);
            // the result window shows the grade-change pop-up when the grade moved, and only then
            Assert.Equal(handle.lastGrade != handle.curGrade, gradeUp);
            Assert.Equal(won, gradeUp && SubWindow_ArenaGradeUp.isUp);
            AssertGradeShown(handle.curGrade, Object.FindObjectOfType<ArenaResultWindow>().arenaGradeUI);
            if (won)
                AssertGradeUpShown(handle.curGrade, handle.curScore);
            Assert.Equal(play + 1, handle.playCount);
            Assert.Equal(win + (won ? 1 : 0), handle.winCount);
            BackToLobby(Object.FindObjectOfType<ArenaResultWindow>(), "Replay", WindowType.singleArenaPrepare);
            // the arena window's rank list: my row with the new score and grade, in its place by that score
            ScrollContent_ArenaRankListItem rows = OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena).transform.Find("Ranks/Top/Content").GetComponent<ScrollContent_ArenaRankListItem>();
            RunUntil(() => 0 < rows.itemCount && !NetworkMgr.GetInstance().isRequestingStatus());
            ArenaRankListItem mine = rows.GetInstance(won ? 0 : 1);
            Assert.StartsWith("Lv.12 Tester", mine.userInfoText.text);
            Assert.Equal(handle.curScore.ToString(), mine.arenaScore.text);
            AssertGradeShown(handle.curGrade, mine.arenaGradeUI);
        }

        [Fact]
        public void ArenaMinor_BattleResultShowsTheServersNewScoreAndGrade()
        {
            BattleHandle_ArenaMinor handle = (BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor);
            server.seed.pvm.score = 1190;
            int play = handle.playCount;
            handle.TryPVPMatchList_First();
            bool gradeUp = false;
            System.Action<SubWindowType> onSub = type => gradeUp |= SubWindowType.arenaGradeUp == type;
            UIMgr.eventOpenSubWindow += onSub;

            RunSingleArenaBattle(GDE_MapType.ArenaMinor, "ArenaMinor", BattleTeamType.SingleArenaMinor, WindowType.singleArenaMinor, WindowType.singleArenaMinorPrepare, WindowType.singleArenaMinorResult);
            UIMgr.eventOpenSubWindow -= onSub;

            bool won = BattleFinishType.Win == handle.lastBattleFinishType;
            Assert.Equal(won ? 1210 : 1170, handle.curScore);
            Assert.Equal(1190, handle.lastScore);
            Assert.Equal(won ? 2 : 1, handle.curGrade);
            // the result window shows the grade-change pop-up when the grade moved, and only then
            Assert.Equal(handle.lastGrade != handle.curGrade, gradeUp);
            Assert.Equal(won, gradeUp && SubWindow_ArenaGradeUp.isUp);
            AssertGradeShown(handle.curGrade, Object.FindObjectOfType<ArenaMinorResultWindow>().arenaGradeUI);
            // the opponent fought keeps its result in the match list
            Assert.Equal(handle.lastBattleFinishType, handle.matchList[0].playResult);
            if (won)
                AssertGradeUpShown(handle.curGrade, handle.curScore);
            Assert.Equal(play + 1, handle.playCount);
            BackToLobby(Object.FindObjectOfType<ArenaMinorResultWindow>(), "Arena", WindowType.singleArenaMinor);
        }

        [Fact]
        public void TeamArena_MatchStartsAndItsResultShowsTheServersNewScoreAndGrade()
        {
            BattleHandle_TeamArena handle = (BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena);
            server.seed.teamPvp.score = 1190;
            int play = handle.playCount;
            MainWindow window = OpenArena("TeamArena", WindowType.teamArena, BattleTeamType.TeamArena);

            var players = new List<ulong[]>();
            var seen = new ArenaBattleUISeen();
            HashSet<int> enemies = RunArenaBattle<BattleStage_TeamArena>(GDE_MapType.TeamArena, () => Touch(window, "Battle"),
                WindowType.teamArenaPrepare, () => FormThreeTeamsAndEnter(WindowType.teamArenaPrepare), WindowType.teamArenaResult, players, () => seen.Read("battleUI_TeamArena"));

            // each round fields its own team of the three: the first team's hero alone, then the second's alone
            BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.TeamArena, 0);
            Assert.Equal(new[] { team.GetTeamActorData(0).Single(actor => null != actor).actorSerialID }, players[0]);
            Assert.Equal(new[] { team.GetTeamActorData(1).Single(actor => null != actor).actorSerialID }, players[1]);

            // the opponent of the start answer: its first and second teams stood on the field in
            // rounds one and two (a match has at least two rounds)
            Assert.Contains(server.seed.teamPvpPlayer.heros[0].heroId, enemies);
            Assert.Contains(server.seed.teamPvpPlayer.heros[1].heroId, enemies);
            bool won = BattleFinishType.Win == handle.lastBattleFinishType;
            // the battle UI view showed both names, HP bars and the round of the second round on
            seen.AssertShown(server.seed.teamPvpPlayer.nickname, won);
            Assert.StartsWith("Round ", seen.round);
            Assert.Equal(won ? 1210 : 1170, handle.curScore);
            Assert.Equal(1190, handle.lastScore);
            Assert.Equal(won ? 2 : 1, handle.curGrade);
            Assert.Equal(play + 1, handle.playCount);
            // the valor points of the grade fought at, as the server paid them
            GDS_ClientDefine.GDS_TeamArenaGrade row = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_TeamArenaGrade>(1);
            TeamArenaResultWindow result = Object.FindObjectOfType<TeamArenaResultWindow>();
            Assert.Equal("+" + (won ? row.WinValorPoint : row.LoseValorPoint), result.honorPointText.localizeTarget.text);
            // my grade in the result and in my team's panel, the opponent's in its panel, the new grade in the grade-up pop-up
            AssertGradeShown(handle.curGrade, result.arenaGradeUI);
            AssertGradeShown(handle.curGrade, result.playerGroup.arenaGrade);
            AssertGradeShown(server.seed.teamPvpPlayer.grade, result.enemyGroup.arenaGrade);
            if (won)
                AssertGradeUpShown(handle.curGrade, handle.curScore);
            BackToLobby(result, "Arena", WindowType.teamArena);
        }

        [Fact]
        public void WorldTeamArena_MatchStartsAndItsResultShowsTheServersNewScoreAndGrade()
        {
            BattleHandle_WorldTeamArena handle = (BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld);
            server.seed.worldPvp.score = 1190;
            int play = handle.playCount;
            // the world team arena fights with the team arena's team (its handle reports that team type)
            MainWindow window = OpenArena("WorldTeamArena", WindowType.worldteamArena, BattleTeamType.TeamArena);

            var players = new List<ulong[]>();
            var seen = new ArenaBattleUISeen();
            HashSet<int> enemies = RunArenaBattle<BattleStage_WorldTeamArena>(GDE_MapType.ArenaWorld, () => Touch(window, "Battle"),
                WindowType.worldteamArenaPrepare, () => FormThreeTeamsAndEnter(WindowType.worldteamArenaPrepare), WindowType.worldteamArenaResult, players, () => seen.Read("battleUI_TeamArena"));

            // each round fields its own team of the three: the first team's hero alone, then the second's alone
            BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.TeamArena, 0);
            Assert.Equal(new[] { team.GetTeamActorData(0).Single(actor => null != actor).actorSerialID }, players[0]);
            Assert.Equal(new[] { team.GetTeamActorData(1).Single(actor => null != actor).actorSerialID }, players[1]);

            // the opponent of the start answer: its first and second teams stood on the field in
            // rounds one and two (a match has at least two rounds)
            Assert.Contains(server.seed.teamPvpPlayer.heros[0].heroId, enemies);
            Assert.Contains(server.seed.teamPvpPlayer.heros[1].heroId, enemies);
            bool won = BattleFinishType.Win == handle.lastBattleFinishType;
            // the team arena's battle UI view shows the world match's round from the second on
            Assert.StartsWith("Round ", seen.round);
            Assert.Equal(won ? 1210 : 1170, handle.curScore);
            Assert.Equal(1190, handle.lastScore);
            Assert.Equal(won ? 2 : 1, handle.curGrade);
            Assert.Equal(play + 1, handle.playCount);
            GDS_ClientDefine.GDS_ArenaWorldGrade row = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ArenaWorldGrade>(1);
            WorldTeamArenaResultWindow result = Object.FindObjectOfType<WorldTeamArenaResultWindow>();
            Assert.Equal("+" + (won ? row.WinValorPoint : row.LoseValorPoint), result.honorPointText.localizeTarget.text);
            // my grade in the result and in my team's panel, the opponent's in its panel, the new grade in the grade-up pop-up
            AssertGradeShown(handle.curGrade, result.arenaGradeUI);
            AssertGradeShown(handle.curGrade, result.playerGroup.arenaGrade);
            AssertGradeShown(server.seed.teamPvpPlayer.grade, result.enemyGroup.arenaGrade);
            if (won)
                AssertGradeUpShown(handle.curGrade, handle.curScore);
            BackToLobby(result, "Arena", WindowType.worldteamArena);
        }

        [Fact]
        public void TeamArena_HeroTouchedIntoAndOutOfATeamSlotLeavesAndComesBackToTheHeroListAtOnce()
        {
            // from the lobby: the team arena's prepare window, a hero of its list touched into the team
            MainWindow window = OpenArena("TeamArena", WindowType.teamArena, BattleTeamType.TeamArena);
            Touch(window, "Battle");
            MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.teamArenaPrepare);
            RunUntil(() => prepare.isVisible);
            ScrollContent_ActorCardSlotUI list = prepare.transform.Find("Heroes/Content").GetComponent<ScrollContent_ActorCardSlotUI>();
            RunUntil(() => 0 < list.itemCount);
            int listed = list.itemCount;
            ActorData hero = list.GetInstance(0).slotData.actorData;
            Touch(list.GetInstance(0).gameObject);
            int slot = BattleTeamMgr.GetCurrentBattleTeam().GetSlotIndex(hero);
            Assert.True(0 <= slot);
            Assert.Equal(listed - 1, list.itemCount);

            // its team slot touched: out of the team and back in the list
            Touch(prepare, "Team/G" + (slot / 5) + "/S" + (slot % 5));
            Assert.True(0 > BattleTeamMgr.GetCurrentBattleTeam().GetSlotIndex(hero));
            Assert.Equal(listed, list.itemCount);
        }

        [Fact]
        public void AncientGodRaid_MapPickedInTheSpecialDungeonWindowIsFoughtToItsResult()
        {
            BattleHandle_AncientGodRaid handle = (BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid);
            SpecialDungeonWindow window = OpenSpecialDungeonWindow();

            // the raid's group, then its first (open) map, then enter in the prepare window
            Touch(window, "List/Item" + window.dungeonList.GetRaidDataList.FindIndex(data => SpeciaDungeonListItemType.special == data.eListType));
            Touch(window.dungeonMapList.scrollContent.GetInstance(0).gameObject);
            Assert.Same(handle, BattleHandle.GetCurrentBattleHandler<BattleHandle_AncientGodRaid>());
            Assert.Equal(handle.GetFirstDungeonData(server.seed.ancientGodRaid.groupId).iMapID, handle.curMapID);
            GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(handle.curMapID);

            // fought on auto to its result window; a win pays the map's gold
            BattleFinishType finished = RunPveBattle<BattleStage_AncientDungeon>(handle, () => Touch(window, "Prepare"), WindowType.combatPrepare, () => EnterWithTeam(WindowType.combatPrepare));
            Assert.Equal(3, BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Player).Count);
            Assert.Equal(BattleFinishType.Win == finished, map.RewardGold + map.RewardMinExtraGold <= handle.battleReward.gold);
        }

        /// <summary>
        /// Presses enter in the PvE prepare window the caller opened, the battle UI's auto button once the battle
        /// plays, and lets the battle run on auto until its result window (win reward or lose) opens; gives how it finished.
        /// With _continue the team is first felled and the lose window's continue touched.
        /// </summary>
        BattleFinishType RunPveBattle<TStage>(BattleHandle _handle, System.Action _to_prepare, WindowType _prepare, System.Action _enter, bool _continue = false)
        {
            // auto off as an earlier run may have saved it; the battle UI's auto button turns it on
            _handle.battleControl.SetUser_AutoBattle(false);
            var opened = new List<WindowType>();
            System.Action<WindowType> onOpen = type => opened.Add(type);
            UIMgr.eventOpenWindow += onOpen;
            try
            {
                _to_prepare();
                RunUntil(() => opened.Contains(_prepare));
                _enter();
                RunUntil(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying);
                Touch(BattleMgr.instance.GetCurrentStage().CurBattleUI.transform.parent, "Auto");
                Assert.True(_handle.battleControl.isAutoBattle);
                if (_continue)
                {
                    // the team falls to blows as big as its health: the lose window's continue stands it up again
                    BattleStage stage = BattleMgr.instance.GetCurrentStage();
                    foreach (Actor hero in stage.GetActorList(ActorType.Player).ToList())
                        hero.actorStatus.AddDamage(HitType.Normal, hero.actorStatus.GetMaxHP());
                    RunUntil(() => opened.Contains(WindowType.lose));
                    opened.Clear();
                    Touch(UIMgr.Instance.GetMainWindow(WindowType.lose), "Continue");
                    RunUntil(() => stage.IsPlaying);
                }
                int enemies = 0;
                for (int i = 0; i < 60000 && !opened.Contains(WindowType.winReward) && !opened.Contains(WindowType.lose); ++i)
                {
                    EngineLoop.Frame();
                    if (null != BattleMgr.instance.GetCurrentStage())
                        enemies = System.Math.Max(enemies, BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Enemy).Count);
                    if (0 == i % 20)
                        System.Threading.Thread.Sleep(1);
                }
                Assert.IsType<TStage>(BattleMgr.instance.GetCurrentStage());
                Assert.True(0 < enemies);
                Assert.Contains(BattleFinishType.Win == _handle.lastBattleFinishType ? WindowType.winReward : WindowType.lose, opened);
                return _handle.lastBattleFinishType;
            }
            finally
            {
                UIMgr.eventOpenWindow -= onOpen;
            }
        }

        /// <summary>
        /// The three heroes dragged onto the team slots of the prepare window, then its enter button.
        /// </summary>
        static void EnterWithTeam(WindowType _prepare)
        {
            MainWindow prepare = UIMgr.Instance.GetMainWindow(_prepare);
            BattleTests.FormTeam(prepare, 3);
            Touch(prepare, "Enter");
        }

        [Fact]
        public void DailyDungeon_DayAndDifficultyPickedInItsWindowStartTheBattleAndAWinClearsTheMap()
        {
            BattleHandle_Daily handle = (BattleHandle_Daily)BattleHandle.GetBattleHandler(GDE_MapType.Daily);
            TouchBuilding(EnterLobby(), "DailyDungeon");
            DailyDungeonWindow window = (DailyDungeonWindow)UIMgr.Instance.GetMainWindow(WindowType.dailyDungeon);
            RunUntil(() => window.isVisible);
            // it opens on today's dungeon (the game's day): its levels, and only today's day button selected and marked
            GDS_ClientDefine.GDS_DailyDungeon today = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_DailyDungeonMgr>().DataList.Values.Single(d => d.DayOfWeek == (int)BattleHandle_Daily.today);
            Assert.Equal(LocalizeMgr.GetLocalizeString(today.InName), window.GetComponentInChildren<DailyDungeonLevelUI>().scrollContent.GetInstance(0).textTitle.text);
            foreach (DailyDungeonUI day in window.GetComponentsInChildren<DailyDungeonUI>())
                Assert.Equal((day.dayType == BattleHandle_Daily.today, day.dayType == BattleHandle_Daily.today), (day.selectImage.activeSelf, day.effectImage.activeSelf));
            Touch(window, "Days/Tuesday");
            Touch(window.GetComponentInChildren<DailyDungeonLevelUI>().scrollContent.GetInstance(0).gameObject);
            int mapID = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_DailyDungeon>(3).Difficulty1Map;
            Assert.Same(handle, BattleHandle.GetCurrentBattleHandler<BattleHandle_Daily>());
            Assert.Equal(mapID, handle.curMapID);

            BattleFinishType finished = RunPveBattle<BattleStage_Daily>(handle, () => Touch(window, "Start"), WindowType.combatPrepare, () => EnterWithTeam(WindowType.combatPrepare));

            // the window opened again shows the map cleared after a win
            Touch(UIMgr.Instance.GetMainWindow(BattleFinishType.Win == finished ? WindowType.winReward : WindowType.lose), "Lobby");
            RunUntil(() => null == BattleMgr.instance.GetCurrentStage() && !window.isVisible);
            TouchBuilding(EnterLobby(), "DailyDungeon");
            RunUntil(() => window.isVisible);
            Touch(window, "Days/Tuesday");
            Assert.Equal(BattleFinishType.Win == finished, window.clearObj.activeSelf);
            // the scenario info asked again (as at the next login) keeps it
            AdventureDataMgr.Instance.TryScenarioInfo();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(BattleFinishType.Win == finished, AdventureDataMgr.Instance.IsClearMap(mapID));
        }

        /// <summary>
        /// From the lobby: the tower window on the normal difficulty, the icon of the floor after the cleared one: its info.
        /// </summary>
        internal static EndlessTowerStageInfoWindow OpenNextTowerFloor()
        {
            int cleared = EndlessTowerDataMgr.Instance.GetClearFloor(GDE_DifficultyType.Normal);
            EndlessTowerWindow window = OpenEndlessTower("Normal");
            Touch(window, "Floors/Group" + (cleared / 5) + "/Floor" + (cleared + 1));
            EndlessTowerStageInfoWindow info = (EndlessTowerStageInfoWindow)UIMgr.Instance.GetSubWindow(SubWindowType.endlessTowerStageInfo);
            RunUntil(() => info.isVisible);
            return info;
        }

        [Fact]
        public void EndlessTower_FloorAfterTheClearedOnePickedInItsWindowStartsTheBattleAndAWinMovesTheClearedFloor()
        {
            EndlessTowerDataMgr mgr = EndlessTowerDataMgr.Instance;
            int cleared = server.seed.endlessTower.clearFloors[0];
            int tickets = AccountMgr.Instance.endlessTowerTicket;
            EndlessTowerStageInfoWindow info = OpenNextTowerFloor();
            BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_EndlessTower>();
            Assert.Equal(EndlessTowerDataMgr.GetMapID(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_EndlessTower>(cleared + 1), GDE_DifficultyType.Normal), handle.curMapID);

            // lost once and continued (free in the tower) on the way
            BattleFinishType finished = RunPveBattle<BattleStage_EndlessTower>(handle,
                () => Touch(info, "Prepare"), WindowType.endlessTowerPrepare,
                () => EnterWithTeam(WindowType.endlessTowerPrepare), true);
            // the entry took one tower ticket
            Assert.Equal(tickets - 1, AccountMgr.Instance.endlessTowerTicket);

            int now = BattleFinishType.Win == finished ? cleared + 1 : cleared;
            Assert.Equal(now, mgr.GetClearFloor(GDE_DifficultyType.Normal));
            // the user state asked again (as at the next login) keeps it
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(now, mgr.GetClearFloor(GDE_DifficultyType.Normal));
            // the tower's rank list holds a cleared floor under my name and my level after the win (its 1000 exp took the
            // account from 12 to 14), below Rival's floor 12
            Touch(OpenEndlessTower("Normal"), "RankList");
            ScrollContent_EndlessTowerRankListItem ranks = UIMgr.Instance.GetSubWindow(SubWindowType.endlessTowerRankList).GetComponentInChildren<ScrollContent_EndlessTowerRankListItem>();
            RunUntil(() => (BattleFinishType.Win == finished ? 2 : 1) == ranks.itemCount);
            EndlessTowerRankListItem last = ranks.GetInstance(ranks.itemCount - 1);
            Assert.Equal(BattleFinishType.Win == finished ? new[] { "Tester", now.ToString(), "14" } : new[] { "Rival", "12", "10" },
                new[] { last.nickName.text, Shown(last, "Floor"), Shown(last, "Level") });
        }

        /// <summary>
        /// Frames run while no battle stage stands; true when one stood up.
        /// </summary>
        static bool BattleStarts()
        {
            for (int i = 0; i < 1000 && null == BattleMgr.instance.GetCurrentStage(); ++i)
                EngineLoop.Frame();
            return null != BattleMgr.instance.GetCurrentStage();
        }

        [Fact]
        public void EndlessTower_FloorIsRefusedWithNoTowerTicket()
        {
            // the account's tower tickets spent when the game starts
            server.seed.ticket.endlessTower = 0;
            LoginAgain();
            int cleared = server.seed.endlessTower.clearFloors[0];

            EndlessTowerStageInfoWindow info = OpenNextTowerFloor();
            Touch(info, "Prepare");
            MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.endlessTowerPrepare);
            RunUntil(() => prepare.isVisible);
            EnterWithTeam(WindowType.endlessTowerPrepare);

            Assert.False(BattleStarts());
            Assert.True(prepare.isVisible);
            Assert.Equal(cleared, server.seed.endlessTower.clearFloors[0]);
        }

        [Fact]
        public void Arena_EnterWithNoOpponentPickedIsRefused()
        {
            // from the lobby: the single arena's prepare window, its match list's first opponent picked
            MainWindow window = OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena);
            Touch(window, "Battle");
            MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.singleArenaPrepare);
            ScrollContent_ArenaMatchListItem rows = prepare.transform.Find("Matches/Scroll/Content").GetComponent<ScrollContent_ArenaMatchListItem>();
            RunUntil(() => 0 < rows.itemCount);
            Touch(rows.GetInstance(0), "Select");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());

            // a new start of the game: the prepare window again, its team formed, no opponent picked in this login
            LoginAgain();
            int tickets = server.seed.ticket.arena;
            int score = server.seed.pvp.score;
            window = OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena);
            Touch(window, "Battle");
            prepare = UIMgr.Instance.GetMainWindow(WindowType.singleArenaPrepare);
            RunUntil(() => prepare.isVisible);
            BattleTests.FormTeam(prepare, 3);
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());

            // enter: the stand-in refuses the start, no battle, no ticket or points taken
            Touch(prepare, "Enter");
            Assert.False(BattleStarts());
            Assert.True(prepare.isVisible);
            Assert.Equal(tickets, server.seed.ticket.arena);
            Assert.Equal(score, server.seed.pvp.score);
        }

        /// <summary>
        /// The special dungeon window from the lobby, its list drawn with the friends' hero dungeons it asked as it opened.
        /// </summary>
        internal static SpecialDungeonWindow OpenSpecialDungeonWindow()
        {
            BattleHandle_HeroDungeon heroHandle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
            // the special dungeon stands at the lobby's right end: the view button moves the lobby there
            Lobby lobby = EnterLobby();
            LobbyUI ui = Object.FindObjectOfType<LobbyUI>();
            RunUntil(() => null != lobby.LobbyEnv && ui.lobbyViewRightButton.gameObject.activeInHierarchy);
            Touch(ui, "ViewRight");
            RunUntil(() => lobby.LobbyEnv.rightBottomTransform.position.x == lobby.lobbyCamera.curTransform.position.x);
            TouchBuilding(lobby, "SpecialDungeon");
            SpecialDungeonWindow window = (SpecialDungeonWindow)UIMgr.Instance.GetMainWindow(WindowType.specialDungeon);
            RunUntil(() => window.isVisible && !heroHandle.isSendHeroList);
            return window;
        }

        /// <summary>
        /// The hero entry of the special dungeon list touched: the hero dungeon window.
        /// </summary>
        internal static SubWidow_HeroDungeon OpenHeroDungeonWindow(SpecialDungeonWindow _window)
        {
            Touch(_window, "List/Item" + _window.dungeonList.GetRaidDataList.FindIndex(data => SpeciaDungeonListItemType.hero == data.eListType));
            SubWidow_HeroDungeon sub = (SubWidow_HeroDungeon)UIMgr.Instance.GetSubWindow(SubWindowType.heroDungeon);
            RunUntil(() => sub.isVisible);
            return sub;
        }

        /// <summary>
        /// The hero dungeon window's dungeon _row, then its first map.
        /// </summary>
        static SubWidow_HeroDungeon PickHeroDungeon(SpecialDungeonWindow _window, int _row)
        {
            SubWidow_HeroDungeon sub = OpenHeroDungeonWindow(_window);
            Touch(sub.heroList.scrollContent.GetInstance(_row).gameObject);
            Touch(sub.GetComponentInChildren<HeroDungeonMapList>().scrollContent.GetInstance(0).gameObject);
            return sub;
        }

        [Fact]
        public void SpecialDungeon_MapPickedInTheSpecialDungeonWindowIsFoughtToItsResult()
        {
            BattleHandle_SpecialDungeon handle = (BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon);
            SpecialDungeonWindow window = OpenSpecialDungeonWindow();

            // the Ancient God's group looked at, then the rotation's first group (picked as the window opened) again: its
            // picked map is the battle again and the list holds its own maps; its first
            Touch(window, "List/Item" + window.dungeonList.GetRaidDataList.FindIndex(data => SpeciaDungeonListItemType.special == data.eListType));
            Touch(window, "List/Item0");
            Assert.Same(handle, BattleHandle.GetCurrentBattleHandler<BattleHandle_SpecialDungeon>());
            Touch(window.dungeonMapList.scrollContent.GetInstance(0).gameObject);
            Assert.Same(handle, BattleHandle.GetCurrentBattleHandler<BattleHandle_SpecialDungeon>());
            GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(handle.curMapID);
            Assert.Equal(GDE_MapType.SpecialDungeon, map.MapType);

            BattleFinishType finished = RunPveBattle<BattleStage_SpecialDungeon>(handle, () => Touch(window, "Prepare"), WindowType.combatPrepare, () => EnterWithTeam(WindowType.combatPrepare));
            // the finish answer: a win pays the map's gold
            Assert.Equal(BattleFinishType.Win == finished, map.RewardGold + map.RewardMinExtraGold <= handle.battleReward.gold);
        }

        [Fact]
        public void HeroDungeon_FriendsDungeonPickedFromTheSpecialDungeonWindowIsFoughtToItsResult()
        {
            BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
            // the window asked the friends' hero dungeons as it opened; their answer redraws its list with the hero entry
            SpecialDungeonWindow window = OpenSpecialDungeonWindow();
            Assert.Contains(window.dungeonList.GetRaidDataList, data => SpeciaDungeonListItemType.hero == data.eListType);

            // the hero entry opens the hero dungeon window: the friend's dungeon, then its first map
            SubWidow_HeroDungeon sub = PickHeroDungeon(window, 0);
            Assert.Same(sub.transform.Find("Maps").GetComponent<HeroDungeonMapList>(), Assert.Single(Object.FindObjectsOfType<HeroDungeonMapList>()));
            Assert.Equal(server.seed.heroDungeons[0].accountUid, handle.selectedDungeonData.ulFriendID);
            Assert.Same(handle, BattleHandle.GetCurrentBattleHandler<BattleHandle_HeroDungeon>());
            GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(handle.curMapID);

            // lost once and continued on the way
            BattleFinishType finished = RunPveBattle<BattleStage_HeroDungeon>(handle, () => Touch(sub, "Prepare"), WindowType.combatPrepare, () => EnterWithTeam(WindowType.combatPrepare), true);
            Assert.Equal(BattleFinishType.Win == finished, map.RewardGold + map.RewardMinExtraGold <= handle.battleReward.gold);

            // back in the lobby, the hero dungeon window counts the entry once: the friend's dungeon shows 2 of its 3
            Touch(UIMgr.Instance.GetMainWindow(BattleFinishType.Win == finished ? WindowType.winReward : WindowType.lose), "Lobby");
            RunUntil(() => null == BattleMgr.instance.GetCurrentStage());
            sub = OpenHeroDungeonWindow(OpenSpecialDungeonWindow());
            Assert.Equal("2/3", sub.heroList.scrollContent.GetInstance(0).clearCount.text);
        }

        [Fact]
        public void EventHeroDungeon_EventDungeonPickedInTheHeroDungeonWindowIsFoughtToItsResult()
        {
            // an event hero dungeon beside the friend's, ending later: its row's map is an event hero dungeon map
            DefHeroDungeon friend = server.seed.heroDungeons[0];
            DefHeroDungeon evt = new DefHeroDungeon { endTime = friend.endTime + 100, discoveryGroupId = 2, difficultyGroupId = 1, accountUid = friend.accountUid, isEvent = true, nickName = friend.nickName };
            server.seed.heroDungeons.Add(evt);
            BattleHandle_HeroDungeon heroHandle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
            SpecialDungeonWindow window = OpenSpecialDungeonWindow();
            Assert.Contains(heroHandle.FindHeroDungeonList(), data => data.isEventDungeon);

            SubWidow_HeroDungeon sub = PickHeroDungeon(window, 1);
            Assert.True(heroHandle.selectedDungeonData.isEventDungeon);
            BattleHandle_EventHeroDungeon handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_EventHeroDungeon>();
            Assert.NotNull(handle);
            GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(handle.curMapID);

            BattleFinishType finished = RunPveBattle<BattleStage_EventHeroDungeon>(handle, () => Touch(sub, "Prepare"), WindowType.combatPrepare, () => EnterWithTeam(WindowType.combatPrepare));
            Assert.Equal(BattleFinishType.Win == finished, map.RewardGold + map.RewardMinExtraGold <= handle.battleReward.gold);

            // the list without the event dungeon again, for the tests after
            server.seed.heroDungeons.Remove(evt);
            NetworkMgr.GetInstance().Request(new C2S_HeroDungeonList { accountUid = AccountMgr.Instance.accountUid });
            RunUntil(() => !heroHandle.FindHeroDungeonList().Exists(data => data.isEventDungeon));
        }

        [Fact]
        public void Arena_SelectPopUpClosedAndOpenedAgainOpensThePickedArenaOnce()
        {
            // the lobby's arena building, the pop-up's close button, the building again
            Lobby lobby = EnterLobby();
            TouchBuilding(lobby, "Arena");
            SubWindow_SelectArena select = (SubWindow_SelectArena)UIMgr.Instance.GetSubWindow(SubWindowType.selectArena);
            RunUntil(() => select.isVisible);
            Touch(select, "Close");
            RunUntil(() => !select.isVisible);
            TouchBuilding(lobby, "Arena");
            RunUntil(() => select.isVisible);
            int opens = 0;
            System.Action<WindowType> onOpen = type => opens += (WindowType.singleArena == type) ? 1 : 0;
            UIMgr.eventOpenWindow += onOpen;
            try
            {
                Touch(select, "Arena");
            }
            finally
            {
                UIMgr.eventOpenWindow -= onOpen;
            }

            Assert.Equal(1, opens);
            Assert.Equal(1101, BattleHandle.GetCurrentBattleHandler<BattleHandle>().curMapID);
        }

        [Fact]
        public void Arena_LobbyShowsThePreviousChampionAndTheArenaWindowTheTickets()
        {
            // the lobby's ranking button shows last season's champion; the single arena window shows the tickets
            MainWindow window = OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena);
            LobbyPrevRankChampion champion = Object.FindObjectOfType<LobbyUI>().GetComponentInChildren<LobbyPrevRankChampion>();
            DefPVPRank first = server.seed.pvpRanks.Find(rank => 1 == rank.rank);
            RunUntil(() => first.nickname == champion.txt_PrevRankChmpionName.text);

            Assert.Equal(first.guildName, champion.txt_PrevRankChmpionGuildName.text);
            Assert.Equal(string.Format("{0}/{1}", server.seed.ticket.arena, GameDB.ArenaTicketMax), window.GetComponentInChildren<LobbyUI_SingleArenaTicket>().ticketCountText.text);
        }

        [Fact]
        public void Arena_RankListKeepsItsTabWhenTheChatWindowsTabIsPressed()
        {
            // the arena window's rank list on its first tab; the chat window opened over it, its second tab pressed
            MainWindow window = OpenArena("Arena", WindowType.singleArena, BattleTeamType.SingleArena);
            Touch(Object.FindObjectOfType<LobbyUI>(), "MiniChat");
            ChatWindow chat = Object.FindObjectOfType<ChatWindow>();
            RunUntil(() => chat.isVisible);
            Touch(chat, "Tabs/Guild");
            EngineLoop.Frame();
            Assert.True(window.transform.Find("Ranks/Top").gameObject.activeSelf);
            Assert.False(window.transform.Find("Ranks/Records").gameObject.activeSelf);
        }

        [Fact]
        public void Explore_TheFinishedExplorationsButtonOpensTheRewardWindowWithItsRewards()
        {
            // an exploration started a week ago, as the user state brings it at the login
            server.seed.explores[3] = new DefExplore { exploreId = 3, startTime = System.DateTime.UtcNow.AddDays(-7).Ticks, actor_list = { 1001 } };
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => null != ExploreMissionMgr.Instance.FindExplore(3));
            Assert.True(ActorDataMgr.Instance.GetActorData(1001).isExploreTeamMember);
            int goldBefore = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold), gemBefore = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);

            // from the lobby: the exploration list's tab of explorations under way, the finished row's button
            TouchBuilding(EnterLobby(), "Exploration");
            windowExplorationMission list = (windowExplorationMission)UIMgr.Instance.GetMainWindow(WindowType.explorationPreparelist);
            RunUntil(() => list.isVisible);
            Touch(list, "Tabs/Processing");
            RunUntil(() => 0 < list.exploationProcessingMission.contentExploreMission.itemCount);
            Touch(list.exploationProcessingMission.contentExploreMission.GetInstance(0), "Info");
            SubWindow_ExplorationRewardWindow window = (SubWindow_ExplorationRewardWindow)UIMgr.Instance.GetSubWindow(SubWindowType.explorationReward);
            RewardItem slot = window.RewardListUi.RewardslotGroup.rewardList[0];
            RunUntil(() => !string.IsNullOrEmpty(slot.rewardImage.rewardText.text));

            // the stand-in pays the explore row's gold first
            DefReward gold = ExploreTeamDataMgr.Instance.rewardInfoList[0].reward;
            Assert.Equal(GDE_RewardType.Gold, (GDE_RewardType)gold.type);
            Assert.Equal(Helper_Account.ConvertGoodsNumber(gold.value), slot.rewardImage.rewardText.text);
            // the finish takes the exploration off the list and keeps its team
            Assert.Null(ExploreMissionMgr.Instance.FindExplore(3));
            Assert.Equal(new ulong[] { 1001 }, ExploreTeamDataMgr.Instance.lastActorList);
            Assert.False(ActorDataMgr.Instance.GetActorData(1001).isExploreTeamMember);
            // and the client's gold has it, its gems the row's success reward (the amount the row shows)
            Assert.Equal(goldBefore + gold.value, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(gemBefore + GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(3).SuccessReward, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
        }

        [Fact]
        public void Explore_BatchClearShowsTheFinishedRewardsAndOKWithAutoSellCloses()
        {
            // an exploration started a week ago (its row pays gold and gems), as the user state brings it at the login
            server.seed.explores[3] = new DefExplore { exploreId = 3, startTime = System.DateTime.UtcNow.AddDays(-7).Ticks, actor_list = { 1001 } };
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => null != ExploreMissionMgr.Instance.FindExplore(3));

            // from the lobby: the exploration list's batch clear button; the window shows a row for each reward
            TouchBuilding(EnterLobby(), "Exploration");
            windowExplorationMission list = (windowExplorationMission)UIMgr.Instance.GetMainWindow(WindowType.explorationPreparelist);
            RunUntil(() => list.isVisible);
            Touch(list, "BatchClear");
            SubWindow_ExplorationBatchClear window = (SubWindow_ExplorationBatchClear)UIMgr.Instance.GetSubWindow(SubWindowType.explorationBatchClear);
            RunUntil(() => window.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            EngineLoop.Frame();
            Assert.True(window.transform.Find("Rewards/Group/Slot1").gameObject.activeSelf);
            Assert.False(window.transform.Find("Rewards/Group/Slot2").gameObject.activeSelf);

            // no explore row rewards a rune (README), so auto sell finds none to sell and OK closes the window
            Touch(window, "AutoSell");
            Touch(window, "OK");
            RunUntil(() => !window.gameObject.activeSelf);
        }

        /// <summary>
        /// From the lobby: the endless tower building, then the window's _difficulty button.
        /// </summary>
        internal static EndlessTowerWindow OpenEndlessTower(string _difficulty)
        {
            TouchBuilding(EnterLobby(), "EndlessTower");
            EndlessTowerWindow tower = (EndlessTowerWindow)UIMgr.Instance.GetMainWindow(WindowType.endlessTower);
            RunUntil(() => tower.isVisible);
            Touch(tower, "Difficulty/" + _difficulty);
            return tower;
        }

        [Fact]
        public void EndlessTowerDropInfo_ListsTheFirstClearRewardsOfFloorsFiveAndTenOfTheDifficulty()
        {
            // from the lobby: the tower window on the hard difficulty, its drop info button
            EndlessTowerWindow tower = OpenEndlessTower("Hard");
            Touch(tower, "DropInfo");
            EndlessTowerDropInfoWindow window = (EndlessTowerDropInfoWindow)UIMgr.Instance.GetSubWindow(SubWindowType.endlessTowerDropInfo);
            RunUntil(() => window.isVisible);

            Assert.Equal(2, window.scrollContent.itemCount);
            EndlessTowerDropInfoItem tenth = window.scrollContent.GetInstance(1);
            Assert.Equal("10", tenth.FloorText.text);
            GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_EndlessTower>(10).HardMapID);
            Assert.Equal(GDE_RewardType.Actor == map.FirstClearRewardType, tenth.actorType.gameObject.activeSelf);
            Assert.Equal(GDE_RewardType.Item == map.FirstClearRewardType, tenth.itemType.gameObject.activeSelf);
        }

        /// <summary>
        /// Nothing in the code fills the season reward data or opens the window (no season reward
        /// reply exists): the test fills it as its opener would and opens it.
        /// </summary>
        [Fact]
        public void ArenaReward_ShowsTheTitleOfTheArenaAndItsRewardsAndClearsOnClose()
        {
            SubWindow_ArenaReward.data.SetData(GDE_MapType.ArenaMinor, 1, new List<DefReward> { new DefReward { type = (int)GDE_RewardType.Gem, value = 300 } });
            SubWindow_ArenaReward window = (SubWindow_ArenaReward)UIMgr.OpenSubWindow(SubWindowType.arenaReward);
            RunUntil(() => window.isVisible);

            Assert.Equal("ui_minorarena_weekly_reward", window.titleText.key);
            Assert.Equal(Helper_Account.ConvertGoodsNumber(300), window.rewardGroup.rewardList[0].rewardImage.rewardText.text);
            Touch(window, "Close");
            RunUntil(() => !window.isVisible);
            Assert.Null(SubWindow_ArenaReward.data.rewardList);
        }

        /// <summary>
        /// From the lobby: the exploration list's first mission row (_row) touched opens the prepare window.
        /// </summary>
        internal static CombatPrepareExploreWindow OpenExplorePrepare(out Exploremissionitem _row)
        {
            TouchBuilding(EnterLobby(), "Exploration");
            windowExplorationMission list = (windowExplorationMission)UIMgr.Instance.GetMainWindow(WindowType.explorationPreparelist);
            RunUntil(() => list.isVisible && 0 < list.explorationPossibleMission.contentExploreMission.itemCount);
            _row = list.explorationPossibleMission.contentExploreMission.GetInstance(0);
            Touch(_row.gameObject);
            CombatPrepareExploreWindow window = (CombatPrepareExploreWindow)UIMgr.Instance.GetMainWindow(WindowType.explorationPrepare);
            RunUntil(() => window.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            return window;
        }

        [Fact]
        public void Explore_DeployFromThePrepareWindowStartsThePickedExplorationWithTheTeam()
        {
            // from the lobby: the exploration list's first mission, then a hero of the prepare window's list put in the team
            CombatPrepareExploreWindow window = OpenExplorePrepare(out _);
            int id = ExploreMissionMgr.Instance.selectedExploreId;
            Assert.Equal(1, GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(id).ReqActorCount);

            // deploy with no hero: refused with a message, nothing starts
            Touch(window, "Deploy");
            RunUntil(() => MessageBox.Instance.gameObject.activeInHierarchy);
            Touch(MessageBox.Instance, "Default/TypeOk/Ok");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Null(ExploreMissionMgr.Instance.FindExplore(id));
            Assert.False(server.seed.explores.ContainsKey(id));

            ActorCardSlotUI card = window.actorListUI.actorScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>().GetInstance(0);
            ulong hero = card.slotData.actorData.actorSerialID;
            Touch(card.gameObject);
            RunUntil(() => BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, 0).actorSerialArray.Contains(hero));

            Touch(window, "Deploy");
            RunUntil(() => null != ExploreMissionMgr.Instance.FindExplore(id));

            Assert.Equal(new ulong[] { hero }, ExploreMissionMgr.Instance.FindExplore(id).actor_list);
            Assert.True(server.seed.explores.ContainsKey(id));

            // reopened from the next mission row, the team is formed anew: the hero out is marked and listed last, the
            // team is empty, and another hero touched in sets off on the second exploration
            Touch(window, "Close");
            windowExplorationMission list = (windowExplorationMission)UIMgr.Instance.GetMainWindow(WindowType.explorationPreparelist);
            RunUntil(() => list.isVisible && !window.isVisible);
            Touch(list.explorationPossibleMission.contentExploreMission.GetInstance(0).gameObject);
            RunUntil(() => window.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            int next = ExploreMissionMgr.Instance.selectedExploreId;
            Assert.NotEqual(id, next);
            ScrollContent_ActorCardSlotUI content = window.actorListUI.actorScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>();
            card = content.GetInstance(content.itemCount - 1);
            Assert.Equal(hero, card.slotData.actorData.actorSerialID);
            Assert.True(card.exploreImage.activeSelf);
            Assert.All(BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, 0).actorSerialArray, serial => Assert.Equal(ActorDataMgr.EmptyActorSerial, serial));
            card = content.GetInstance(0);
            Assert.False(card.exploreImage.activeSelf);
            ulong other = card.slotData.actorData.actorSerialID;
            Touch(card.gameObject);
            RunUntil(() => BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, 0).actorSerialArray.Contains(other));
            Touch(window, "Deploy");
            RunUntil(() => null != ExploreMissionMgr.Instance.FindExplore(next));

            Assert.Equal(new ulong[] { other }, ExploreMissionMgr.Instance.FindExplore(next).actor_list);
            Assert.Equal(new ulong[] { hero }, ExploreMissionMgr.Instance.FindExplore(id).actor_list);
        }

        [Fact]
        public void Explore_TheAlignArrowOfThePrepareWindowsHeroListFlipsItsArrow()
        {
            // from the lobby: the exploration list's first mission opens the prepare window
            CombatPrepareExploreWindow window = OpenExplorePrepare(out _);
            bool down = window.actorListUI.actorAlign.downArrow.activeSelf;

            Touch(window, "Heroes/Align");

            Assert.NotEqual(down, window.actorListUI.actorAlign.downArrow.activeSelf);
        }
    }
}
