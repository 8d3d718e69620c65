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
        /// <summary>
        /// From the lobby: the expedition building, its window's prepare button; in the prepare window the team's deploy
        /// button, the heroes' cards of its list touched into the team, and deploy again, which saves the team.
        /// </summary>
        ExpeditionPrepareWindow PrepareTeam(params ulong[] _heroes)
        {
            if (0 == _heroes.Length)
                _heroes = server.seed.heroes.Select(hero => hero.heroUid).ToArray();
            TouchBuilding(EnterLobby(), "Expedition");
            MainWindow expedition = UIMgr.Instance.GetMainWindow(WindowType.expedition);
            RunUntil(() => expedition.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            Touch(expedition, "Prepare");
            ExpeditionPrepareWindow prepare = (ExpeditionPrepareWindow)UIMgr.Instance.GetMainWindow(WindowType.expeditionPrepare);
            RunUntil(() => prepare.isVisible);
            Touch(prepare, "Team/Deploy");
            foreach (ulong hero in _heroes)
                BattleTests.TouchHeroCard(prepare.actorList.actorScrollContent, hero);
            Touch(prepare, "Team/Deploy");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(_heroes.Length, BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Expedition, 0).GetValidMemberCount());
            return prepare;
        }

        /// <summary>
        /// The prepare window's first aid picked and its enter: the expedition playing its first field.
        /// </summary>
        static BattleStage StartExpedition(ExpeditionPrepareWindow _prepare)
        {
            Touch(_prepare, "Supplies/S" + (int)GDE_SupplyType.FirstAid + "/Select");
            Touch(_prepare, "Enter");
            RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
            return BattleMgr.instance.GetCurrentStage();
        }

        static BattleHandle_Expedition Handle()
        {
            return (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
        }

        int ServerCurrency(GDE_PriceType _type)
        {
            DefCurrency currency = server.seed.currencies.Find(c => c.type == (int)_type);
            return null != currency ? currency.value : 0;
        }

        [Fact]
        public void ExpeditionStage_PlayedBattleByBattleToItsClear_ResultsPayTheirFieldAndNextGoesOn_ClearComesBackInTheUserState()
        {
            // from the lobby: the team formed, enter, the battle UI's auto
            BattleHandle_Expedition handle = Handle();
            handle.battleControl.SetUser_AutoBattle(false);
            BattleStage stage = StartExpedition(PrepareTeam());
            Touch(GameObject.Find("battleUI_Expedition").transform, "Auto");
            int fields = handle.curExpeditionStageGroup.Count;
            Assert.Equal(BattleHandle_Expedition.STAGE_MAX_COUNT, fields);

            for (int last = 3; ; last += 3)
            {
                int gold = ServerCurrency(GDE_PriceType.Gold), supply = ServerCurrency(GDE_PriceType.Supply), gems = ServerCurrency(GDE_PriceType.Gem);
                // the battle under way played on auto to its result window
                ExpeditionResultWindow result = null;
                RunFrames(() => null != (result = UnityEngine.Object.FindObjectOfType<ExpeditionResultWindow>()) && result.isVisible, 60000);
                Assert.True(result.isVisible);
                // the battle's result comes after its third field
                Assert.Equal(last, handle.startBattleFieldID);
                Assert.Equal(last + "/" + fields, result.clearInfo.numText.text);
                // the result window shows the expedition's team in its slots
                Assert.Equal(handle.myTeamData.actorList.Select(actor => actor.IsValidActor() ? actor.actorID : 0), result.actorSlotList.Select(slot => slot.slotData.actorID));

                // its reward button shows the field's reward: the gold, the supplies and the treasure of the field's stage,
                // which the stand-in paid and the client's balance follows; its close goes back
                Touch(result, "Reward");
                SubWindow reward = UIMgr.Instance.GetSubWindow(SubWindowType.expeditionReward);
                RunUntil(() => reward.isVisible);
                ExpeditionRewardUI shown = reward.GetComponentsInChildren<ExpeditionRewardUI>().Single();
                GDS_ClientDefine.GDS_ExpeditionStage field = handle.curExpeditionStage;
                Assert.Equal(last, field.StageID);
                Assert.Equal(field.RewardGold.ToString(), shown.goldText.text);
                Assert.Equal(field.RewardSupplyCount.ToString(), shown.supplyText.text);
                Assert.Equal(field.RewardTreasure.ToString(), shown.rewardItem.rewardImage.rewardText.text);
                Assert.Equal(GDE_RewardType.Gem, field.RewardTreasureType);
                Assert.Equal(supply + field.RewardSupplyCount, ServerCurrency(GDE_PriceType.Supply));
                Assert.Equal(gems + field.RewardTreasure, ServerCurrency(GDE_PriceType.Gem));
                // (the last result also pays the map's gold, as the expedition's clear)
                GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(handle.curMapID);
                if (last < fields)
                    Assert.Equal(gold + field.RewardGold, ServerCurrency(GDE_PriceType.Gold));
                else
                    Assert.InRange(ServerCurrency(GDE_PriceType.Gold) - gold - field.RewardGold - map.RewardGold, map.RewardMinExtraGold, map.RewardMaxExtraGold);
                foreach (GDE_PriceType type in new[] { GDE_PriceType.Gold, GDE_PriceType.Supply, GDE_PriceType.Gem })
                    Assert.Equal(ServerCurrency(type), CurrencyMgr.Instance.GetCurrency(type));
                Touch(reward, "Close");
                RunUntil(() => !reward.isVisible);

                if (last == fields)
                {
                    // the last field's result: the finish, back to the expedition window, the cleared expedition no longer entered
                    Assert.True(result.finishGroup.activeSelf);
                    Assert.False(result.nextFieldGroup.activeSelf);
                    Touch(result, "Finish/Lobby");
                    ExpeditionWindow window = (ExpeditionWindow)UIMgr.Instance.GetMainWindow(WindowType.expedition);
                    RunUntil(() => window.isVisible && null == UnityEngine.Object.FindObjectOfType<LoadScene>() && !NetworkMgr.GetInstance().isRequestingStatus());
                    Assert.False(window.prepareBattleBtn.interactable);
                    break;
                }
                // before: the next field's group; a slot dragged onto another swaps the two heroes
                Assert.True(result.nextFieldGroup.activeSelf);
                Assert.False(result.finishGroup.activeSelf);
                int first = result.actorSlotList[0].slotData.actorID;
                BattleTests.Drag(result.actorSlotList[0].gameObject, result.actorSlotList[1].gameObject);
                Assert.Equal(first, result.actorSlotList[1].slotData.actorID);
                // Next: the expedition window, its prepare and enter: the next battle starts on the field after the result,
                // against its own fields' enemy teams
                Touch(result, "NextField/Next");
                MainWindow expedition = UIMgr.Instance.GetMainWindow(WindowType.expedition);
                RunUntil(() => expedition.isVisible && null == UnityEngine.Object.FindObjectOfType<LoadScene>() && !NetworkMgr.GetInstance().isRequestingStatus());
                // (its map shows the field's name, a text of its own)
                Assert.Equal(LocalizeMgr.GetLocalizeString("expedition_stage_1").Replace("1", last.ToString()), ((ExpeditionWindow)expedition).mapUI.mapName.text);
                Touch(expedition, "Prepare");
                ExpeditionPrepareWindow prepare = (ExpeditionPrepareWindow)UIMgr.Instance.GetMainWindow(WindowType.expeditionPrepare);
                RunUntil(() => prepare.isVisible);
                Touch(prepare, "Enter");
                RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
                stage = BattleMgr.instance.GetCurrentStage();
                Assert.Equal(last, stage.curBattleFieldIndex);
                Assert.Equal(last + 1, handle.startBattleFieldID);
                Assert.Equal(server.seed.pvpPlayers[last % server.seed.pvpPlayers.Count].heros.Select(hero => hero.heroId).ToArray(),
                    stage.GetActorList(ActorType.Enemy).Select(actor => actor.actorID).ToArray());
            }

            // the next start of the game: the login's user state carries the cleared expedition, and the lobby's
            // expedition building opens the window with its prepare button off
            ResetClient();
            NetworkMgr.GetInstance().TryLogin("tester", "secret");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(BattleState_Expedition.Clear, Handle().curExpeditionState);
            TouchBuilding(EnterLobby(), "Expedition");
            MainWindow again = UIMgr.Instance.GetMainWindow(WindowType.expedition);
            RunUntil(() => again.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.False(((ExpeditionWindow)again).prepareBattleBtn.interactable);
        }

        [Fact]
        public void ExpeditionBattle_SupplyPickedByItsSelectButtonInThePrepareWindowIsTheBattlesSupply()
        {
            // from the lobby: the team formed in the prepare window, the flare's select button, enter
            ExpeditionPrepareWindow prepare = PrepareTeam();
            BattleHandle_Expedition handle = Handle();
            var rows = prepare.supplySelect.supplyList;
            // a row for each supply the expedition has, none empty
            Assert.Equal(Enumerable.Range(0, (int)GDE_SupplyType.End).Select(type => handle.GetSupply((GDE_SupplyType)type).ID), rows.Select(row => row.curSupplyID));
            Touch(prepare, "Supplies/S" + (int)GDE_SupplyType.Flare + "/Select");
            int flare = handle.GetSupply(GDE_SupplyType.Flare).ID;
            Assert.Equal(flare, rows[(int)GDE_SupplyType.Flare].curSupplyID);
            Assert.Equal(flare, handle.selectedSupplyID);
            Assert.True(rows[(int)GDE_SupplyType.Flare].btnSelectImage.gameObject.activeSelf);
            Assert.False(rows[(int)GDE_SupplyType.FirstAid].btnSelectImage.gameObject.activeSelf);

            // the start request carries it and its answer sets it again; the battle's supply slot shows it
            Touch(prepare, "Enter");
            RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
            Assert.Equal(BattleState_Expedition.GameStart, handle.curExpeditionState);
            Assert.Equal(flare, handle.selectedSupplyID);
            BattleSupplySkillSlotUI slot = GameObject.Find("battleUI_Expedition").GetComponentInChildren<BattleSupplySkillSlotUI>();
            Assert.Equal(LocalizeMgr.GetLocalizeString(handle.selectedSupply.InName), slot.supply_name.text);
            Assert.Equal(handle.selectedSupply.SupplyLevel.ToString(), slot.supply_level.text);
        }

        [Fact]
        public void ExpeditionLoss_LoseWindowContinuesTheStageAtItsCostThenGivesUpForTheLobby()
        {
            // the game starts with the gems of the first continue and a gem short of the second's cost
            server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gem).value = 2 * GameDB.ShopConst.ExpeditionContinueCost + GameDB.ShopConst.ExpeditionContinueCostInc - 1;
            LoginAgain();
            // a team of one formed in the prepare window, no auto
            ExpeditionPrepareWindow prepare = PrepareTeam(server.seed.heroes.Last().heroUid);
            BattleHandle_Expedition handle = Handle();
            handle.battleControl.SetUser_AutoBattle(false);
            BattleStage stage = StartExpedition(prepare);

            // the lone hero falls: the lose window shows the first continue's cost, and its continue stands the stage up again
            Actor hero = stage.GetActorList(ActorType.Player).Single();
            hero.actorStatus.AddDamage(HitType.Normal, hero.actorStatus.GetMaxHP());
            ExpeditionLoseWindow lose = null;
            RunFrames(() => null != (lose = UnityEngine.Object.FindObjectOfType<ExpeditionLoseWindow>()) && lose.isVisible, 3000);
            Assert.Equal(GameDB.ShopConst.ExpeditionContinueCost.ToString(), lose.ContinueGem.text);
            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);
            Touch(lose, "Continue");
            RunFrames(() => stage.IsPlaying, 3000);
            Assert.True(stage.IsPlaying);
            // the stand-in took the price shown, and the client's balance follows its answer
            Assert.Equal(gems - GameDB.ShopConst.ExpeditionContinueCost, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Equal(gems - GameDB.ShopConst.ExpeditionContinueCost, server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gem).value);
            // the team stood up again holds its hero once (the fallen one left the field)
            Assert.Single(stage.GetActorList(ActorType.Player));
            GDE_PriceType priceType;
            int price;
            handle.GetContinuePrice(out priceType, out price);
            Assert.Equal(GameDB.ShopConst.ExpeditionContinueCost + GameDB.ShopConst.ExpeditionContinueCostInc, price);

            // fallen again with a gem short of the next price: continue is refused and the window stays; give up leaves for
            // the lobby and the server's expedition is given up
            hero = stage.GetActorList(ActorType.Player).Single(actor => ActorStateType.Die != actor.curState);
            hero.actorStatus.AddDamage(HitType.Normal, hero.actorStatus.GetMaxHP());
            RunFrames(() => lose.isVisible, 3000);
            Touch(lose, "Continue");
            RunFrames(() => !lose.isVisible, 60);
            Assert.True(lose.isVisible);
            Assert.False(stage.IsPlaying);
            Touch(lose, "GiveUp");
            RunUntil(() => null == BattleMgr.instance.GetCurrentStage() && null != GameObject.Find(SceneNameConst.LOBBY));
            Assert.Equal((int)BattleState_Expedition.Giveup, server.seed.expedition.playState);
        }

        [Fact]
        public void ExpeditionStage_EnvironmentSkillOfTheThirdFieldFiresAndShowsItsName()
        {
            BattleHandle_Expedition handle = Handle();
            handle.battleControl.SetUser_AutoBattle(true);
            // the third camp (stage 3) has the sandstorm; here it comes a second into its field
            GDS_ClientDefine.GDS_ExpeditionStage lastCamp = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ExpeditionStage>(3);
            int delay = lastCamp.EnvSkillDelay;
            lastCamp.EnvSkillDelay = 1;
            try
            {
                BattleStage stage = StartExpedition(PrepareTeam());
                // the environment skill display sits in the battle UI, as its scene holds it, its name hidden
                BattleExpeditionEnvSkillObject envSkill = UnityEngine.Object.FindObjectOfType<BattleUI_Expedition>().GetComponentInChildren<BattleExpeditionEnvSkillObject>();
                Assert.False(envSkill.skill_name_GO.activeSelf);
                // its energy gauge, which a touch collects the balls on, is the battle UI's own, as in the other battles
                Assert.Same(envSkill.transform.parent.Find("Energy").GetComponent<AcquiringEnergy>(), Assert.Single(UnityEngine.Object.FindObjectsOfType<AcquiringEnergy>()));

                // on the third field the player turns auto off, so its fight lasts past the second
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
            BattleHandle_Expedition handle = Handle();
            BattleFinishType finished = BattleFinishType.None;
            var opened = new System.Collections.Generic.List<WindowType>();
            Action<BattleFinishType> onFinish = type => finished = type;
            Action<WindowType> onOpen = type => opened.Add(type);
            BattleHandle.eventFinishBattle += onFinish;
            UIMgr.eventOpenWindow += onOpen;
            try
            {
                // from the lobby: the team formed in the prepare window; the expedition's team is the current one, the
                // deploy is over (the button asks to deploy again, reset hidden) and the team's heroes left the list
                ExpeditionPrepareWindow prepare = PrepareTeam();
                Assert.Equal(BattleTeamType.Expedition, BattleTeamMgr.Instance.currentTeamType);
                Assert.Equal("ui_lobby_btn_foramtion", prepare.teamSelect.deployText.key);
                Assert.False(prepare.teamSelect.resetBtn.gameObject.activeSelf);
                Assert.Equal(0, prepare.actorList.GetActorDataList().Count);
                // auto off as an earlier run may have saved it; the battle UI's auto button turns it on
                handle.battleControl.SetUser_AutoBattle(false);
                BattleStage stage = StartExpedition(prepare);
                Assert.IsType<BattleStage_Expedition>(stage);
                Touch(GameObject.Find("battleUI_Expedition").transform, "Auto");
                Assert.True(handle.battleControl.isAutoBattle);
                Assert.Equal(3, stage.GetActorList(ActorType.Player).Count);
                Assert.NotEmpty(stage.GetActorList(ActorType.Enemy));

                RunFrames(() => BattleFinishType.None != finished, 60000);
                // the expedition's fields have no time limit: its fights end by a side falling
                Assert.True(BattleFinishType.Win == finished || BattleFinishType.Lose == finished);
                WindowType result = BattleFinishType.Win == finished ? WindowType.expeditionResult : WindowType.expeditionLose;
                RunFrames(() => opened.Contains(result), 600);
                Assert.Contains(result, opened);
                if (BattleFinishType.Win == finished)
                {
                    // the win comes after the third field: the result window shows a next field, not the finish
                    ExpeditionResultWindow resultWindow = UnityEngine.Object.FindObjectOfType<ExpeditionResultWindow>();
                    Assert.Equal(3, handle.startBattleFieldID);
                    Assert.True(resultWindow.nextFieldGroup.activeSelf);
                    Assert.False(resultWindow.finishGroup.activeSelf);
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
            server.seed.expedition.weatherId = 3;

            TouchBuilding(EnterLobby(), "Expedition");
            ExpeditionWindow window = (ExpeditionWindow)UIMgr.Instance.GetMainWindow(WindowType.expedition);
            RunUntil(() => window.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());

            Assert.Equal(3, Handle().curWeatherID);
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_weather_rain"), window.weatherUI.weatherTitle.text);
        }

        [Fact]
        public void ExpeditionWindow_SupplyRowsUpgradeButtonAskedAndOkdUpgradesTheSupplyForItsGoldAndMaterial()
        {
            // the window opened, closed and opened again (its rows are set up on the first open only)
            TouchBuilding(EnterLobby(), "Expedition");
            ExpeditionWindow window = (ExpeditionWindow)UIMgr.Instance.GetMainWindow(WindowType.expedition);
            RunUntil(() => window.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            Touch(window, "Close");
            RunUntil(() => !window.gameObject.activeSelf);
            TouchBuilding(EnterLobby(), "Expedition");
            RunUntil(() => window.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            ExpeditionSupplyListItemUI row = window.supplyUpgradeUI.supplyList[(int)GDE_SupplyType.FirstAid];
            GDS_ClientDefine.GDS_ExpeditionSupply first = Handle().GetSupply(GDE_SupplyType.FirstAid);
            Assert.Equal("Lv.1", row.levelText.text);
            Assert.Equal(first.UpgradeGold.ToString(), row.costCountText.text);
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold), material = ItemInfoMgr.Instance.GetItemCount(first.UpgradeMaterialID);

            // the row's upgrade button asks first; its OK sends the upgrade
            Touch(window, "Supplies/S" + (int)GDE_SupplyType.FirstAid + "/Upgrade");
            Assert.Equal("Upgrade this supply?", MessageBox.Instance.messageDefault.descText.text);
            Touch(MessageBox.Instance, "Default/TypeOkCancel/Ok");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());

            // the row shows the first aid's next level, the last one, with its upgrade shut
            Assert.Equal(first.ID + 1000, row.curSupplyID);
            Assert.Equal(LocalizeMgr.GetLocalizeString("supply_first_aid_2"), row.nameText.text);
            Assert.Equal("Lv.2", row.levelText.text);
            Assert.False(row.btnUpgrade.interactable);
            Assert.True(row.upgradeDisabObj.activeSelf);
            Assert.Equal(gold - first.UpgradeGold, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(material - first.UpgradeMaterialCount, ItemInfoMgr.Instance.GetItemCount(first.UpgradeMaterialID));
        }
    }
}
