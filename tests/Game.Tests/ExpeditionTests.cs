using System;
using System.Linq;
using ProtoDefine.GameProtocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One expedition stage on the server stand-in: the expedition window and its prepare window
    /// start the stage, the battle scene's expedition stage fights it, the finish request ends it
    /// and the result window opens.
    /// </summary>
    public class ExpeditionTests : ManagerFixture
    {
        static void RunFrames(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); ++i)
            {
                EngineLoop.Frame();
                if (0 == i % 20)
                    System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>
        /// The seed's first three heroes as the expedition team, and the expedition's state from the user state.
        /// </summary>
        BattleHandle_Expedition PrepareTeam()
        {
            ulong[] heroes = server.seed.heroes.Take(3).Select(hero => hero.heroUid).ToArray();
            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Expedition, 0, heroes);
            RunUntil(() => !BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Expedition, 0).IsEmpty());
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            return (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
        }

        /// <summary>
        /// The expedition started from its prepare window, playing its first field.
        /// </summary>
        BattleStage StartExpedition(BattleHandle_Expedition handle)
        {
            UIMgr.OpenWindow(WindowType.expeditionPrepare);
            RunFrames(() => null != UnityEngine.Object.FindObjectOfType<ExpeditionPrepareWindow>(), 300);
            handle.selectedSupplyID = (int)GDE_SupplyType.FirstAid;
            Touch(UnityEngine.Object.FindObjectOfType<ExpeditionPrepareWindow>(), "Enter");
            RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
            return BattleMgr.instance.GetCurrentStage();
        }

        [Fact]
        public void ExpeditionStage_WonExpeditionComesBackClearedInTheUserState_AndItsWindowNoLongerEnters()
        {
            BattleHandle_Expedition handle = PrepareTeam();
            BattleStage stage = StartExpedition(handle);

            stage.TryBattle_Win();
            RunFrames(() => null != UnityEngine.Object.FindObjectOfType<ExpeditionResultWindow>(), 600);

            // the user state (asked at the login) carries the cleared expedition
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(BattleState_Expedition.Clear, handle.curExpeditionState);

            UIMgr.OpenWindow(WindowType.expedition);
            RunFrames(() => null != UnityEngine.Object.FindObjectOfType<ExpeditionWindow>(), 300);
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.False(UnityEngine.Object.FindObjectOfType<ExpeditionWindow>().prepareBattleBtn.interactable);
        }

        [Fact]
        public void ExpeditionBattle_SupplySlotShowsTheSupplyPickedInThePrepareWindow()
        {
            BattleHandle_Expedition handle = PrepareTeam();
            // from the lobby: the expedition building, its prepare button, the flare's select button, enter
            TouchBuilding(EnterLobby(), "Expedition");
            MainWindow expedition = UIMgr.Instance.GetMainWindow(WindowType.expedition);
            RunUntil(() => expedition.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            Touch(expedition, "Prepare");
            MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.expeditionPrepare);
            RunUntil(() => prepare.isVisible);
            Touch(prepare, "Supplies/S" + (int)GDE_SupplyType.Flare + "/Select");
            Assert.Equal(GDE_SupplyType.Flare, (GDE_SupplyType)(handle.selectedSupplyID % 1000));
            Touch(prepare, "Enter");
            RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);

            BattleSupplySkillSlotUI slot = GameObject.Find("battleUI_Expedition").GetComponentInChildren<BattleSupplySkillSlotUI>();
            Assert.Equal(LocalizeMgr.GetLocalizeString(handle.selectedSupply.InName), slot.supply_name.text);
            Assert.Equal(handle.selectedSupply.SupplyLevel.ToString(), slot.supply_level.text);
        }

        [Fact]
        public void ExpeditionLoss_LoseWindowContinuesTheStageThenGivesUpForTheLobby()
        {
            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Expedition, 0, new[] { server.seed.heroes.Last().heroUid });
            RunUntil(() => !BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Expedition, 0).IsEmpty());
            BattleHandle_Expedition handle = (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
            handle.battleControl.SetUser_AutoBattle(false);
            BattleStage stage = StartExpedition(handle);

            // the lone hero falls: the lose window's continue stands the stage up again
            Actor hero = stage.GetActorList(ActorType.Player).Single();
            hero.actorStatus.AddDamage(HitType.Normal, hero.actorStatus.GetMaxHP());
            ExpeditionLoseWindow lose = null;
            RunFrames(() => null != (lose = UnityEngine.Object.FindObjectOfType<ExpeditionLoseWindow>()) && lose.isVisible, 3000);
            Touch(lose, "Continue");
            RunFrames(() => stage.IsPlaying, 3000);
            Assert.True(stage.IsPlaying);

            // fallen again: give up leaves for the lobby and the server's expedition is given up
            hero = stage.GetActorList(ActorType.Player).Single(actor => ActorStateType.Die != actor.curState);
            hero.actorStatus.AddDamage(HitType.Normal, hero.actorStatus.GetMaxHP());
            RunFrames(() => lose.isVisible, 3000);
            Touch(lose, "GiveUp");
            RunUntil(() => null == BattleMgr.instance.GetCurrentStage() && null != GameObject.Find(SceneNameConst.LOBBY));
            Assert.Equal((int)BattleState_Expedition.Giveup, server.seed.expedition.playState);
        }

        [Fact]
        public void ExpeditionStage_EnvironmentSkillOfTheLastFieldFiresAndShowsItsName()
        {
            BattleHandle_Expedition handle = PrepareTeam();
            handle.battleControl.SetUser_AutoBattle(true);
            // the last camp (stage 3) has the sandstorm; here it comes a second into its field
            GDS_ClientDefine.GDS_ExpeditionStage lastCamp = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ExpeditionStage>(3);
            int delay = lastCamp.EnvSkillDelay;
            lastCamp.EnvSkillDelay = 1;
            try
            {
                BattleStage stage = StartExpedition(handle);
                // the environment skill display sits in the battle UI, as its scene holds it, its name hidden
                BattleExpeditionEnvSkillObject envSkill = UnityEngine.Object.FindObjectOfType<BattleUI_Expedition>().GetComponentInChildren<BattleExpeditionEnvSkillObject>();
                envSkill.skill_name_GO.SetActive(false);

                // on the last field the player turns auto off, so its fight lasts past the second
                RunFrames(() => 2 == stage.curBattleFieldIndex && stage.IsPlaying, 60000);
                handle.battleControl.SetUser_AutoBattle(false);
                RunFrames(() => "" != envSkill.skill_name_text.text || !stage.IsPlaying, 3000);
                Assert.Equal(3, handle.curExpeditionStage.StageID);
                Assert.True(envSkill.skill_name_GO.activeSelf);
                Assert.Equal(LocalizeMgr.GetLocalizeString("env_sandstorm"), envSkill.skill_name_text.text);
            }
            finally
            {
                lastCamp.EnvSkillDelay = delay;
            }
        }

        [Fact]
        public void ExpeditionStage_RunsFromItsWindowToTheFinishAndTheResult()
        {
            BattleHandle_Expedition handle = (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
            handle.selectedSupplyID = 0;
            BattleFinishType finished = BattleFinishType.None;
            var opened = new System.Collections.Generic.List<WindowType>();
            Action<BattleFinishType> onFinish = type => finished = type;
            Action<WindowType> onOpen = type => opened.Add(type);
            BattleHandle.eventFinishBattle += onFinish;
            UIMgr.eventOpenWindow += onOpen;
            try
            {
                // from the lobby: the expedition window's prepare button, a supply, three heroes of the list put in the team while deploying
                TouchBuilding(EnterLobby(), "Expedition");
                ExpeditionWindow window = (ExpeditionWindow)UIMgr.Instance.GetMainWindow(WindowType.expedition);
                RunUntil(() => window.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
                Touch(window, "Prepare");
                ExpeditionPrepareWindow prepare = (ExpeditionPrepareWindow)UIMgr.Instance.GetMainWindow(WindowType.expeditionPrepare);
                RunUntil(() => prepare.isVisible);
                Touch(prepare, "Supplies/S0/Select");
                Touch(prepare, "Team/Deploy");
                for (int i = 0; i < 3; ++i)
                    Touch(prepare.actorList.actorScrollContent.GetInstance(i).gameObject);
                // the deploy's end saves the team; the start takes it
                Touch(prepare, "Team/Deploy");
                RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
                Assert.Equal(3, BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Expedition, 0).GetValidMemberCount());
                handle.battleControl.SetUser_AutoBattle(true);
                Touch(prepare, "Enter");

                RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
                BattleStage stage = BattleMgr.instance.GetCurrentStage();
                Assert.IsType<BattleStage_Expedition>(stage);
                Assert.NotEmpty(stage.GetActorList(ActorType.Player));
                Assert.NotEmpty(stage.GetActorList(ActorType.Enemy));

                RunFrames(() => BattleFinishType.None != finished, 60000);
                // the expedition's fields have no time limit: its fights end by a side falling
                Assert.True(BattleFinishType.Win == finished || BattleFinishType.Lose == finished);
                WindowType result = BattleFinishType.Win == finished ? WindowType.expeditionResult : WindowType.expeditionLose;
                RunFrames(() => opened.Contains(result), 600);
                Assert.Contains(result, opened);
                if (BattleFinishType.Win == finished)
                {
                    // the win comes on the last field: the result window shows the finish, not a next field
                    ExpeditionResultWindow resultWindow = UnityEngine.Object.FindObjectOfType<ExpeditionResultWindow>();
                    Assert.True(resultWindow.finishGroup.activeSelf);
                    Assert.False(resultWindow.nextFieldGroup.activeSelf);
                }
            }
            finally
            {
                BattleHandle.eventFinishBattle -= onFinish;
                UIMgr.eventOpenWindow -= onOpen;
            }
        }

        [Fact]
        public void ExpeditionWindow_ShowsTheWeatherTheServerAnswersForTheExpedition()
        {
            BattleHandle_Expedition handle = PrepareTeam();
            server.seed.expedition.weatherId = 3;

            UIMgr.OpenWindow(WindowType.expedition);
            RunFrames(() => null != UnityEngine.Object.FindObjectOfType<ExpeditionWindow>(), 300);
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());

            ExpeditionWindow window = UnityEngine.Object.FindObjectOfType<ExpeditionWindow>();
            Assert.Equal(3, handle.curWeatherID);
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_weather_rain"), window.weatherUI.weatherTitle.text);
        }

        [Fact]
        public void ExpeditionPrepareWindow_ShowsTheTeamSelectAndTheHeroList_AndItsDeployButtonStartsTheFormation()
        {
            PrepareTeam();
            UIMgr.OpenWindow(WindowType.expeditionPrepare);
            RunFrames(() => null != UnityEngine.Object.FindObjectOfType<ExpeditionPrepareWindow>(), 300);
            EngineLoop.Frame();

            ExpeditionPrepareWindow prepare = UnityEngine.Object.FindObjectOfType<ExpeditionPrepareWindow>();
            // the team select starts out of deploy: its text asks to deploy, reset and auto are hidden
            Assert.Equal("ui_lobby_btn_foramtion", prepare.teamSelect.deployText.key);
            Assert.False(prepare.teamSelect.resetBtn.gameObject.activeSelf);
            // the expedition's team is the current one: the list holds the heroes outside it
            Assert.Equal(BattleTeamType.Expedition, BattleTeamMgr.Instance.currentTeamType);
            Assert.Equal(server.seed.heroes.Count - 3, prepare.actorList.GetActorDataList().Count);

            // the deploy button puts the team select in formation: complete text, reset and auto shown
            prepare.teamSelect.OnClickDeploy();
            Assert.Equal("ui_hero_btn_quick_formation_c", prepare.teamSelect.deployText.key);
            Assert.True(prepare.teamSelect.resetBtn.gameObject.activeSelf);
        }

        [Fact]
        public void ExpeditionPrepareWindow_SupplySelectButtonChoosesTheSupplyTheExpeditionStartsWith()
        {
            BattleHandle_Expedition handle = PrepareTeam();
            ExpeditionPrepareWindow prepare = (ExpeditionPrepareWindow)UIMgr.OpenWindow(WindowType.expeditionPrepare);
            RunFrames(() => prepare.isVisible, 300);

            var rows = prepare.supplySelect.supplyList;
            Touch(prepare, "Supplies/S" + (int)GDE_SupplyType.StunGrenade + "/Select");
            int stunGrenade = handle.GetSupply(GDE_SupplyType.StunGrenade).ID;
            Assert.Equal(stunGrenade, rows[(int)GDE_SupplyType.StunGrenade].curSupplyID);
            Assert.Equal(stunGrenade, handle.selectedSupplyID);
            Assert.True(rows[(int)GDE_SupplyType.StunGrenade].btnSelectImage.gameObject.activeSelf);
            Assert.False(rows[(int)GDE_SupplyType.FirstAid].btnSelectImage.gameObject.activeSelf);

            // the expedition starts with it: the start request carries it and its answer sets it again
            Touch(prepare, "Enter");
            RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
            Assert.Equal(BattleState_Expedition.GameStart, handle.curExpeditionState);
            Assert.Equal(stunGrenade, handle.selectedSupplyID);
        }

        [Fact]
        public void ExpeditionStage_LostStageContinuesAtTheLoseWindowsCost()
        {
            BattleHandle_Expedition handle = PrepareTeam();
            var opened = new System.Collections.Generic.List<WindowType>();
            Action<WindowType> onOpen = type => opened.Add(type);
            UIMgr.eventOpenWindow += onOpen;
            try
            {
                UIMgr.OpenWindow(WindowType.expeditionPrepare);
                RunFrames(() => opened.Contains(WindowType.expeditionPrepare), 300);
                handle.selectedSupplyID = (int)GDE_SupplyType.FirstAid;
                UnityEngine.Object.FindObjectOfType<ExpeditionPrepareWindow>().enterBattleButton.OnClickEnterBattle();
                RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
                BattleStage stage = BattleMgr.instance.GetCurrentStage();

                // the stage is lost: the lose window asks the first continue's cost
                stage.TryBattle_Lose();
                RunFrames(() => opened.Contains(WindowType.expeditionLose), 600);
                ExpeditionLoseWindow lose = UnityEngine.Object.FindObjectOfType<ExpeditionLoseWindow>();
                Assert.Equal(GameDB.ShopConst.ExpeditionContinueCost.ToString(), lose.ContinueGem.text);

                handle.TryContinueBattle();
                RunFrames(() => stage.IsPlaying, 3000);
                Assert.True(stage.IsPlaying);
                Assert.Contains(stage.GetActorList(ActorType.Player), actor => actor.IsValidActor());
                GDE_PriceType priceType;
                int price;
                handle.GetContinuePrice(out priceType, out price);
                Assert.Equal(GameDB.ShopConst.ExpeditionContinueCost + GameDB.ShopConst.ExpeditionContinueCostInc, price);
            }
            finally
            {
                UIMgr.eventOpenWindow -= onOpen;
            }
        }
    }
}
