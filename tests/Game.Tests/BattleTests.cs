using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One scenario battle on the server stand-in: the prepare window's start request, the battle
    /// scene's stage, the two teams fighting by the battle rules, the finish request and the
    /// result window.
    /// </summary>
    public class BattleTests : ManagerFixture
    {
        /// <summary>
        /// The first scenario map whose monsters are placed (MapMobInfo) and that has fields.
        /// </summary>
        static int FindScenarioMap()
        {
            return GameDataSheetManager.GetReader<GDS_ClientReader.GDS_MapMgr>().DataList.Values
                .Where(map => GDE_MapType.Scenario == map.MapType && 0 < map.MaxStageCount
                              && null != GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(map.ID))
                .Select(map => map.ID)
                .OrderBy(id => id)
                .First();
        }

        /// <summary>
        /// A finger dragging a card from one slot and letting it go over another.
        /// </summary>
        internal static void Drag(GameObject _from, GameObject _to)
        {
            var data = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            _from.GetComponent<DragSlotUI>().OnBeginDrag(data);
            _to.GetComponent<DragSlotUI>().OnPointerEnter(data);
            _from.GetComponent<DragSlotUI>().OnEndDrag(data);
        }

        /// <summary>
        /// A touch on the hero's card of a prepare window's list (the list puts the team's cards first, so they move).
        /// </summary>
        internal static void TouchHeroCard(ScrollContent_ActorCardSlotUI _list, ulong _hero)
        {
            Touch(Enumerable.Range(0, _list.itemCount).Select(_list.GetInstance).First(card => _hero == card.slotData.actorData.actorSerialID).gameObject);
        }

        /// <summary>
        /// From the lobby (_lobby, or entered anew): the adventure building, its first scenario and that scenario's map list.
        /// </summary>
        internal static AdventureInfoWindow OpenScenarioMaps(Lobby _lobby = null)
        {
            TouchBuilding(_lobby ?? EnterLobby(), "Adventure");
            ScenarioWindow adventure = (ScenarioWindow)UIMgr.Instance.GetMainWindow(WindowType.adventure);
            RunUntil(() => adventure.isVisible);
            Touch(adventure, "Icons/Scenario1");
            AdventureInfoWindow maps = (AdventureInfoWindow)UIMgr.Instance.GetSubWindow(SubWindowType.adventureMap);
            RunUntil(() => maps.isVisible);
            return maps;
        }

        /// <summary>
        /// From the lobby: the adventure window's first scenario, its map row _row, the map info's
        /// prepare button, then _heroes heroes of the list dragged onto the team slots.
        /// </summary>
        internal static CombatPrepareWindow PrepareScenarioMap(int _row, int _heroes)
        {
            CombatPrepareWindow prepare = OpenScenarioPrepare(_row);
            FormTeam(prepare, _heroes);
            return prepare;
        }

        /// <summary>
        /// From the lobby (_lobby, or entered anew): the first scenario's map row _row and the map info's prepare button.
        /// </summary>
        internal static CombatPrepareWindow OpenScenarioPrepare(int _row, Lobby _lobby = null)
        {
            AdventureInfoWindow maps = OpenScenarioMaps(_lobby);
            Touch(maps.scenarioMapList.mapListScrollRect.content.GetComponent<ScrollContent_ScenarioMapListItem>().GetInstance(_row).gameObject);
            Touch(maps, "MapInfo/Prepare");
            CombatPrepareWindow prepare = (CombatPrepareWindow)UIMgr.Instance.GetMainWindow(WindowType.combatPrepare);
            RunUntil(() => prepare.isVisible);
            return prepare;
        }

        /// <summary>
        /// A prepare window's deploy button, then the first _heroes cards of its hero list (the team's come first)
        /// dragged each onto a team slot.
        /// </summary>
        internal static void FormTeam(MainWindow _prepare, int _heroes)
        {
            Touch(_prepare, "Deploy");
            ScrollContent_ActorCardSlotUI list = _prepare.transform.Find("Heroes/Scroll/Content").GetComponent<ScrollContent_ActorCardSlotUI>();
            for (int i = 0; i < _heroes; ++i)
            {
                Drag(list.GetInstance(i).gameObject, _prepare.transform.Find("Team/Slot" + i + "/Card").gameObject);
                RunUntil(() => i + 1 == BattleTeamMgr.GetCurrentBattleTeam().GetValidMemberCount());
            }
        }

        /// <summary>
        /// A team of the first heroes of the list formed in the first scenario map's prepare window and entered, auto on or off.
        /// </summary>
        internal static BattleStage EnterScenarioBattle(int _heroes, bool _auto)
        {
            CombatPrepareWindow prepare = PrepareScenarioMap(0, _heroes);
            BattleHandle.GetCurrentBattleHandler<BattleHandle_Scenario>().battleControl.SetUser_AutoBattle(_auto);
            Touch(prepare, "Enter");
            RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
            return BattleMgr.instance.GetCurrentStage();
        }

        /// <summary>
        /// The prepare window's enter, the battle UI's auto button, and the battle on auto until the reward window shows.
        /// </summary>
        static RewardWindow EnterOnAuto(CombatPrepareWindow _prepare, BattleHandle _handle)
        {
            // auto off as an earlier run may have saved it; the battle UI's auto button turns it on
            _handle.battleControl.SetUser_AutoBattle(false);
            Touch(_prepare, "Enter");
            RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
            Touch(GameObject.Find("battleUI_Default").transform, "Auto");
            Assert.True(_handle.battleControl.isAutoBattle);
            RewardWindow reward = null;
            RunFrames(() => null != (reward = UnityEngine.Object.FindObjectOfType<RewardWindow>()) && reward.isVisible, 60000);
            return reward;
        }

        [Fact]
        public void ScenarioBattle_WonWithATeamFormedInThePrepareWindowPaysTheClientAndLeavesForTheLobby()
        {
            // an arena map chosen before made its own team current: the scenario map makes the normal team current again
            BattleHandle.SelectMap(1101);
            // the seed's last map 1002, not cleared yet
            Assert.False(AdventureDataMgr.Instance.IsClearMap(1002));
            CombatPrepareWindow prepare = PrepareScenarioMap(1, 3);
            Assert.Equal(1002, BattleHandle.GetCurrentBattleHandler<BattleHandle_Scenario>().curMapID);
            Assert.Equal(BattleTeamType.Normal, BattleTeamMgr.Instance.currentTeamType);
            Assert.Equal(server.seed.heroes.Select(hero => hero.heroUid).OrderBy(uid => uid), BattleTeamMgr.GetCurrentBattleTeam().actorSerialArray.Where(uid => 0 != uid).OrderBy(uid => uid));
            BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_Scenario>();
            int stamina = AccountMgr.Instance.stamina, gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);

            RewardWindow reward = EnterOnAuto(prepare, handle);
            Assert.Equal(BattleFinishType.Win, handle.lastBattleFinishType);

            // the top bar's stamina and gold moved as the server's; the reward window shows the level and the exp won
            GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(handle.curMapID);
            Assert.Equal(stamina - map.EnterStamina, AccountMgr.Instance.stamina);
            Assert.Equal(gold + handle.battleReward.gold, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gold).value, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(server.seed.account.level, AccountMgr.Instance.level);
            Assert.Equal(AccountMgr.Instance.level.ToString(), reward.teamLevelText.text);
            Assert.Equal(map.RewardExp.ToString(), reward.GetExpText.text);

            // the lobby button leaves for the lobby with no window left open; its top bar shows the new gold and stamina
            Touch(reward, "Lobby");
            RunUntil(() => null == BattleMgr.instance.GetCurrentStage() && null != UnityEngine.Object.FindObjectOfType<LobbyUI>());
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<MainWindow>().Where(window => window.isVisible));
            LobbyUI ui = UnityEngine.Object.FindObjectOfType<LobbyUI>();
            Assert.Equal(Helper_Account.ConvertGoodsNumber(CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold)), ui.GetComponentInChildren<LobbyUI_GoldCoin>().valueText.text);
            Assert.StartsWith(AccountMgr.Instance.stamina + "/", ui.GetComponentInChildren<LobbyUI_Stamina>().valueText.text);

            // its view buttons show at once and move it (the prepare window's lobby view, left set by the battle, hid them)
            Lobby lobby = null;
            RunUntil(() => null != (lobby = UnityEngine.Object.FindObjectOfType<Lobby>()) && null != lobby.LobbyEnv && null == UnityEngine.Object.FindObjectOfType<LoadScene>());
            Assert.True(ui.lobbyViewLeftButton.gameObject.activeSelf);
            Assert.True(ui.lobbyViewRightButton.gameObject.activeSelf);
            Touch(ui, "ViewRight");
            RunUntil(() => lobby.LobbyEnv.rightBottomTransform.position.x == lobby.lobbyCamera.curTransform.position.x);

            // the first clear's gems were paid; the map list opened again shows them in the first clear window, whose touch closes it
            Assert.Equal(server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gem).value, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            OpenScenarioMaps();
            FirstClearRewardWindow firstClear = (FirstClearRewardWindow)UIMgr.Instance.GetSubWindow(SubWindowType.firstClear);
            RunUntil(() => firstClear.isVisible);
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_jam") + " x" + map.FirstClearRewardCount, firstClear.priceText.localizeTarget.text);
            Touch(firstClear, "Price");
            RunUntil(() => !firstClear.isVisible);

            // the login asks the scenario info again, which keeps the map cleared
            AdventureDataMgr.Instance.TryScenarioInfo();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.True(AdventureDataMgr.Instance.IsClearMap(1002));
            Assert.Equal(1002, AdventureDataMgr.Instance.lastMapId);
        }

        [Fact]
        public void BattleScores_ReachTheCombatResultWindowOfTheRewardWindowsStatisticsButton()
        {
            RewardWindow reward = EnterOnAuto(PrepareScenarioMap(0, 3), BattleHandle.GetBattleHandler(GDE_MapType.Scenario));
            BattleData_Score score = BattleHandle.GetBattleHandler(GDE_MapType.Scenario).battleScore;
            BattleActorScore[] players = score.playerGroup.scoreList[0].Values.ToArray();
            Assert.NotEmpty(players);
            Assert.True(0 < players.Sum(actor => actor.totalAttackDamage));
            Assert.True(0 < score.enemyGroup.scoreList.Sum(field => field.Values.Sum(actor => actor.totalAttackDamage)));
            Assert.Equal(players.Sum(actor => actor.totalStruckDamage), subwindowStatistics.BattleStatisticsInfo.Stuck);

            // the window's rows: a slot and three texts per actor
            Touch(reward, "Statistics");
            SubWindow_CombatResult window = (SubWindow_CombatResult)UIMgr.Instance.GetSubWindow(SubWindowType.combatResult);
            RunUntil(() => window.isVisible);
            ActorScoreSlotGroupUI rows = window.playerSlotGroup;
            for (int i = 0; i < players.Length; ++i)
            {
                Assert.Equal(players[i].totalAttackDamage.ToString(), rows.attackTextArray[i].text);
                Assert.Equal(players[i].totalStruckDamage.ToString(), rows.struckTextArray[i].text);
                Assert.Equal(players[i].totalHealAttack.ToString(), rows.healTextArray[i].text);
            }

            // the statistics window (nothing opens it) shows the team's totals
            subwindowStatistics stat = (subwindowStatistics)UIMgr.OpenSubWindow(SubWindowType.stat);
            RunUntil(() => stat.isVisible);
            Assert.Equal(subwindowStatistics.BattleStatisticsInfo.TotalContribute.ToString("#,##0"), stat.TotalText.text);
            Assert.Equal(subwindowStatistics.BattleStatisticsInfo.Stuck.ToString("#,##0"), stat.StuckBar.TargeText.text);
        }

        [Fact]
        public void ScenarioLoss_LoseWindowContinuesTheBattleThenLeavesForTheLobby()
        {
            // the game starts with the gems of one continue and a gem short of a second
            server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gem).value = 2 * GameDB.ShopConst.ScenarioContinue - 1;
            LoginAgain();
            // a team of one formed in the prepare window, no auto
            BattleStage stage = EnterScenarioBattle(1, false);
            BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_Scenario>();

            // the lone hero falls to a blow as big as its health: the lose window shows the continue price
            Actor hero = stage.GetActorList(ActorType.Player).Single();
            hero.actorStatus.AddDamage(HitType.Normal, hero.actorStatus.GetMaxHP());
            CombatLoseWindow lose = null;
            RunFrames(() => null != (lose = UnityEngine.Object.FindObjectOfType<CombatLoseWindow>()) && lose.isVisible, 3000);
            Assert.Equal(BattleFinishType.Lose, handle.lastBattleFinishType);
            Assert.Equal(GameDB.ShopConst.ScenarioContinue.ToString(), lose.GemText.text);

            // continue: the stand-in takes the price shown and its answer stands the team up again on the field and the battle goes on
            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);
            Touch(lose, "Continue");
            RunFrames(() => stage.IsPlaying, 3000);
            Assert.True(stage.IsPlaying);
            Assert.False(lose.isVisible);
            Assert.Equal(gems - GameDB.ShopConst.ScenarioContinue, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Equal(gems - GameDB.ShopConst.ScenarioContinue, server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gem).value);
            // the team stood up again holds its hero once (the fallen one left the field)
            hero = Assert.Single(stage.GetActorList(ActorType.Player));
            Assert.Equal(hero.actorStatus.GetMaxHP(), hero.actorStatus.GetCurHP());

            // fallen again with a gem short of the price: continue is refused and the window stays, its lobby button
            // leaves the battle for the lobby
            hero.actorStatus.AddDamage(HitType.Normal, hero.actorStatus.GetMaxHP());
            RunFrames(() => lose.isVisible, 3000);
            Touch(lose, "Continue");
            RunFrames(() => !lose.isVisible, 60);
            Assert.True(lose.isVisible);
            Assert.False(stage.IsPlaying);
            Touch(lose, "Lobby");
            RunUntil(() => null == BattleMgr.instance.GetCurrentStage() && null != GameObject.Find(SceneNameConst.LOBBY));
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<MainWindow>().Where(window => window.isVisible));
        }

        /// <summary>
        /// A finger pressing the object, dragging it _rise pixels up (down if negative) and letting it go, as the event
        /// system passes a drag on to the object's drag handlers; _midway happens while the finger is down.
        /// </summary>
        static void DragUp(GameObject _target, float _rise, Action _midway = null)
        {
            var data = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = new Vector2(100f, 50f) };
            _target.GetComponent<UnityEngine.EventSystems.IBeginDragHandler>().OnBeginDrag(data);
            _midway?.Invoke();
            data.position = new Vector2(100f, 50f + _rise);
            _target.GetComponent<UnityEngine.EventSystems.IDragHandler>().OnDrag(data);
            _target.GetComponent<UnityEngine.EventSystems.IEndDragHandler>().OnEndDrag(data);
        }

        [Fact]
        public void ScenarioBattle_AutoOff_HeroSkillSlotDraggedUpFiresItsActiveSkill()
        {
            // a team of three, no auto: the battle UI's skill slots take the three heroes in their team order
            BattleStage stage = EnterScenarioBattle(3, false);
            Transform group = GameObject.Find("battleUI_Default").transform.Find("UI/SkillSlots/Group3");
            Assert.True(group.gameObject.activeInHierarchy);
            BattleSkillSlot[] slots = group.GetComponentsInChildren<BattleSkillSlot>();
            Assert.Equal(stage.GetActorList(ActorType.Player), slots.Select(slot => slot.CurActor));

            // a hero whose skill is ready (team energy and its stacks full) waits for its slot while auto is off
            BattleSkillSlot ready = null;
            RunFrames(() => null != (ready = slots.FirstOrDefault(slot => null != slot.CurActor && slot.CurActor.actorSkill.CanuseActiveSkill())), 6000);
            Assert.NotNull(ready);
            Actor hero = ready.CurActor;
            RunFrames(() => ActorStateType.ActiveSkill == hero.curState, 30);
            Assert.NotEqual(ActorStateType.ActiveSkill, hero.curState);

            // a drag let go below where it began takes nothing; one let go above it fires the hero's active skill,
            // team energy of just the skill's cost paying for it
            DragUp(ready.gameObject, -100f);
            RunFrames(() => ActorStateType.ActiveSkill == hero.curState, 30);
            Assert.NotEqual(ActorStateType.ActiveSkill, hero.curState);
            stage.Player_Energy = GameDB.ActiveSkillEnergyCost;
            DragUp(ready.gameObject, 100f);
            RunFrames(() => ActorStateType.ActiveSkill == hero.curState, 300);
            Assert.Equal(ActorStateType.ActiveSkill, hero.curState);
            Assert.True(ready.GetComponent<Animator>().GetBool("fire"));
        }

        [Fact]
        public void ScenarioBattle_AutoOff_AnotherHeroFallingDuringTheDragLeavesTheDraggedSkillToFire()
        {
            BattleStage stage = EnterScenarioBattle(3, false);
            BattleSkillSlot[] slots = GameObject.Find("battleUI_Default").transform.Find("UI/SkillSlots/Group3").GetComponentsInChildren<BattleSkillSlot>();
            BattleSkillSlot ready = null;
            RunFrames(() => null != (ready = slots.FirstOrDefault(slot => null != slot.CurActor && slot.CurActor.actorSkill.CanuseActiveSkill())), 6000);
            Actor hero = ready.CurActor;
            Actor other = stage.GetActorList(ActorType.Player).First(actor => actor != hero && !actor.isDie);

            // another hero falls to a blow as big as its health while the finger drags the ready slot up
            DragUp(ready.gameObject, 100f, () => other.actorStatus.AddDamage(HitType.Normal, other.actorStatus.GetMaxHP()));
            Assert.True(other.isDie);
            RunFrames(() => ActorStateType.ActiveSkill == hero.curState, 300);
            Assert.Equal(ActorStateType.ActiveSkill, hero.curState);
        }

        [Fact]
        public void ScenarioBattle_PauseButtonStopsTheBattleAndItsNextTouchResumesIt()
        {
            BattleStage stage = EnterScenarioBattle(3, true);
            string State() => stage.GetCurFieldPlayTime() + ";" + string.Join(";", stage.GetActorList(ActorType.Player).Concat(stage.GetActorList(ActorType.Enemy))
                .Select(actor => actor.transform.position + "/" + actor.actorStatus.GetCurHP()));
            Transform ui = GameObject.Find("battleUI_Default").transform;
            try
            {
                // paused: the battle's time, its actors' places and health stand still
                Touch(ui, "UI/Pause");
                Assert.Equal(0f, Time.timeScale);
                string paused = State();
                RunFrames(() => paused != State(), 600);
                Assert.Equal(paused, State());

                // the pause button's next touch lets the battle go on
                Touch(ui, "UI/Pause");
                Assert.Equal(1f, Time.timeScale);
                RunFrames(() => 0 < stage.GetCurFieldPlayTime() - int.Parse(paused.Split(';')[0]), 600);
                Assert.NotEqual(paused, State());
            }
            finally
            {
                Time.timeScale = 1f;
            }
        }

        /// <summary>
        /// A tap as TouchEvent passes it on (the stand-in has no touch screen).
        /// </summary>
        static void Tap()
        {
            var click = (Action<int, float, float>)typeof(TouchEvent).GetField("eventClick", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            click?.Invoke(0, 0f, 0f);
        }

        [Fact]
        public void ScenarioWindow_DifficultyButtonSwitchesTheSelectedDifficulty()
        {
            TouchBuilding(EnterLobby(), "Adventure");
            ScenarioWindow window = (ScenarioWindow)UIMgr.Instance.GetMainWindow(WindowType.adventure);
            RunFrames(() => window.isVisible, 300);
            try
            {
                Touch(window, "Difficulty/Hard");
                Assert.Equal(GDE_DifficultyType.Hard, AdventureDataMgr.Instance.curDiffType);
                Assert.Equal(new[] { false, true, false }, window.diffGroup.Select(diff => diff.selectObj.activeSelf));
            }
            finally
            {
                AdventureDataMgr.Instance.SetDifficulty(GDE_DifficultyType.Normal);
            }
        }

        /// <summary>
        /// Nothing in the code opens the new difficulty pop-up (no battle finish, adventure or map window names it): the test
        /// opens it as its opener would.
        /// </summary>
        [Fact]
        public void NewDifficultyPopup_ClosesOnATapAfterItsDelay()
        {
            SubWindow window = UIMgr.OpenSubWindow(SubWindowType.newDifficulty);
            RunFrames(() => window.isVisible, 300);
            Tap();
            EngineLoop.Frame();
            Assert.True(window.isVisible);

            RunFrames(() => { Tap(); return !window.isVisible; }, 3000);
            Assert.False(window.isVisible);
        }

        /// <summary>
        /// Nothing in the code sets the unlocked scenario or opens the stage unlock pop-up (the tutorial only waits for it
        /// to open): the test does as its opener would.
        /// </summary>
        [Fact]
        public void StageUnlockPopup_ShowsTheOpenedScenarioAndClosesOnATap()
        {
            GDS_ClientDefine.GDS_Scenario scenario = AdventureDataMgr.Instance.GetScenarioList(GDE_DifficultyType.Normal).Last();
            SubWindow_StageUnlock.nextScenarioID = scenario.ID;
            SubWindow_StageUnlock window = (SubWindow_StageUnlock)UIMgr.OpenSubWindow(SubWindowType.stageUnlock);
            RunFrames(() => window.isVisible, 300);
            Assert.Equal(scenario.InName, window.stageNameText.key);

            RunFrames(() => { Tap(); return !window.isVisible; }, 3000);
            Assert.False(window.isVisible);
            Assert.Equal(0, SubWindow_StageUnlock.nextScenarioID);
        }

        /// <summary>
        /// Nothing in the code fills the dungeon drop list or opens its window (the tutorial only waits for it to open; the
        /// tower has its own drop info window): the test does as its opener would.
        /// </summary>
        [Fact]
        public void DungeonDropInfo_ListsTheDropsItsOpenerFilled()
        {
            SubWindow_DungeonDropInfo.data.SetDropItemDataInfo(2001);
            SubWindow_DungeonDropInfo.data.SetDropItemDataInfo(2001);
            SubWindow_DungeonDropInfo.data.SetDropRewardDataInfo((int)GDE_RewardType.Gold, 100);
            SubWindow_DungeonDropInfo window = (SubWindow_DungeonDropInfo)UIMgr.OpenSubWindow(SubWindowType.dungeonDropInfo);
            RunFrames(() => window.isVisible, 300);
            Assert.Equal(2, window.scrollContent.itemCount);

            window.CloseWindow();
            RunFrames(() => !window.isVisible, 300);
            Assert.Empty(SubWindow_DungeonDropInfo.dropInfoList);
        }
    }

    /// <summary>
    /// The damage, heal, energy and skill rules the battle rests on.
    /// </summary>
    public class BattleRuleTests
    {
        static int FinalDamage(float damage, int divide, float element, float posBonus, float posReduction, float reduction, float special)
        {
            MethodInfo impl = typeof(GameCalculation).GetMethod("GetFinalDamage_impl", BindingFlags.NonPublic | BindingFlags.Static);
            return (int)impl.Invoke(null, new object[] { damage, divide, element, posBonus, posReduction, reduction, special });
        }

        [Fact]
        public void FinalDamage_MitigatesThenMultipliesThenSplitsOverHits()
        {
            Assert.Equal(600, FinalDamage(1000f, 1, 1f, 1f, 1f, 0.4f, 1f));
            Assert.Equal(200, FinalDamage(1000f, 3, 1f, 1f, 1f, 0.4f, 1f));
            // element bonus and special skill power multiply the mitigated damage
            Assert.Equal(900, FinalDamage(1000f, 1, 1.5f, 1f, 1f, 0.4f, 1f));
            Assert.Equal(1200, FinalDamage(1000f, 1, 1f, 1f, 1f, 0.4f, 2f));
            // a landing hit shows at least 1, a fully mitigated one 0
            Assert.Equal(1, FinalDamage(0.3f, 1, 1f, 1f, 1f, 0f, 1f));
            Assert.Equal(0, FinalDamage(100f, 1, 1f, 1f, 1f, 1f, 1f));
        }

        [Fact]
        public void HealsStealsShieldsAndEnergy_FollowTheirFormulas()
        {
            // life steal of a skill result: 20% of 500 damage, raised by the heal rate
            Assert.Equal(100, GameCalculation.GetLifeSteal_ForSkillResult(500, 20f, 0f));
            Assert.Equal(150, GameCalculation.GetLifeSteal_ForSkillResult(500, 20f, 50f));
            // heal by max HP, scaled by a special skill's power
            Assert.Equal(200, GameCalculation.GetHealDamageByMaxHP(2000, 10f, 0f, false, 1f));
            Assert.Equal(300, GameCalculation.GetHealDamageByMaxHP(2000, 10f, 0f, true, 1.5f));
            // a shield is magic power x skill power x heal rate, and at least 1
            Assert.Equal(180, GameCalculation.GetFinalShield(100f, 1.5f, 20f));
            Assert.Equal(1, GameCalculation.GetFinalShield(0f, 1f, 0f));
            // energy: a struck actor gains by the share of max HP it lost; a normal attack by its class rate
            Assert.Equal(500f, GameCalculation.GetEnergyRegen_Struck(10f, 500, 1000, 0f));
            Assert.Equal(15f, GameCalculation.GetEnergyRegen_NormalAttack(10f, 50f));
        }

        [Fact]
        public void SkillRules_LeaderSkillElementAndContents_AndTransSkills()
        {
            // a leader skill needs no element or the actor's element
            Assert.True(Helper_Actor.CheckElement(GDE_ReqElement.None, GDE_ActorElement.Fire));
            Assert.True(Helper_Actor.CheckElement(GDE_ReqElement.Water, GDE_ActorElement.Water));
            Assert.False(Helper_Actor.CheckElement(GDE_ReqElement.Water, GDE_ActorElement.Fire));

            // outside a battle every content limit counts; in a scenario battle only PvE
            UIMgr.Instance.battleHandle = null;
            Assert.True(Helper_Actor.CheckContents(GDE_ReqContents.PvP));
            UIMgr.Instance.battleHandle = BattleHandle.GetBattleHandler(GDE_MapType.Scenario);
            Assert.Equal(GDE_ReqContents.PvE, Helper_Actor.GetCurrentContents());
            Assert.True(Helper_Actor.CheckContents(GDE_ReqContents.PvE));
            Assert.False(Helper_Actor.CheckContents(GDE_ReqContents.PvP));
            UIMgr.Instance.battleHandle = null;

            // a trans skill group without a row gives no skill
            Assert.Equal(0, Helper_Actor.FindTransSkillID(0, 1));

            // the passive proc roll is 1..100
            for (int i = 0; i < 200; ++i)
            {
                int roll = RandomizerBattle.Rand_Percentage();
                Assert.InRange(roll, 1, 100);
            }
        }
    }
}
