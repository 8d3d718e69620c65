using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// Equipment and economy: each job's request goes through its window or manager to the game
    /// server stand-in, and its answer reaches the account and the window.
    /// </summary>
    public class EconomyTests : ManagerFixture
    {
        static T Sheet<T>() where T : GDS_ClientReader.GDS_ManagerReader
        {
            return GameDataSheetManager.GetReader<T>();
        }

        static GDS_Rune AddRuneRow(int id, int runeSet, GDE_RuneType type)
        {
            GDS_Rune rune = new GDS_Rune { ID = id, InName = "rune_" + id, RuneType = type, RuneGrade = 3, RuneEnchant = 1, RuneSet = runeSet, IconPath = "rune" };
            Sheet<GDS_ClientReader.GDS_RuneMgr>().DataList[id] = rune;
            return rune;
        }

        static ShopItem ShopRow(Component window, int shop_id)
        {
            ScrollContent_ShopItem rows = window.GetComponentInChildren<ScrollContent_ShopItem>();
            return Enumerable.Range(0, rows.itemCount).Select(rows.GetInstance).First(row => row.shopItemID == shop_id);
        }

        /// <summary>
        /// The shop's gold tab lists its gold goods; 50000 gold is bought for 200 of the 300 gems,
        /// and a second buy, which the gems left can't pay, sends nothing and shows nothing (the
        /// code has no message for it). The gem tab prices its cash goods in the store's currency.
        /// </summary>
        [Fact]
        public void Shop_GoldBoughtForGemsAndASecondBuyWithoutThemDoesNothing()
        {
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Shop");
            ShopWindow window = (ShopWindow)UIMgr.Instance.GetMainWindow(WindowType.shop);
            Touch(window, "Tabs/Gold");
            // the good with no limit (111) shows as the limited one does
            Assert.True(ShopRow(window, 111).gameObject.activeSelf);
            ShopItem goods = ShopRow(window, 112);
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);

            Touch(goods, "Buy");
            RunUntil(() => 100 == CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Equal(gold + 50000, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Touch(goods, "Buy");
            Assert.False(NetworkMgr.GetInstance().isRequestingStatus());
            Assert.False(MessageBox.Instance.gameObject.activeSelf);
            Assert.Equal(100, server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gem).value);

            Touch(window, "Tabs/Gem");
            Assert.Equal("¥120,000", ShopRow(window, 101).textCash.text);
        }

        /// <summary>
        /// "60 Stamina" of the shop's special tab (121) is bought for 30 gems: the stamina reaches the
        /// account, on the server and in the client, whose top bar shows it and the gems left.
        /// </summary>
        [Fact]
        public void Shop_StaminaBoughtForGemsReachesTheAccount()
        {
            EnterLobby();
            LobbyUI lobby = UnityEngine.Object.FindObjectOfType<LobbyUI>();
            Touch(lobby, "Shop");
            ShopWindow window = (ShopWindow)UIMgr.Instance.GetMainWindow(WindowType.shop);
            Touch(window, "Tabs/Special");
            int stamina = AccountMgr.Instance.stamina;
            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);

            Touch(ShopRow(window, 121), "Buy");
            RunUntil(() => 1 == ShopMgr.Instance.GetBuyCount(121));
            Assert.Equal(gems - 30, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Equal(stamina + 60, AccountMgr.Instance.stamina);
            Assert.Equal(stamina + 60, server.seed.account.stamina);
            Assert.StartsWith((stamina + 60) + "/", lobby.transform.Find("TopBar/Stamina/Value").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(Helper_Account.ConvertGoodsNumber(gems - 30), lobby.transform.Find("TopBar/Gem/Value").GetComponent<UnityEngine.UI.Text>().text);
        }

        /// <summary>
        /// The starter pack of the shop's special tab opens its package window with its four goods
        /// and cash price; its buy goes to the store, which leaves it unpaid.
        /// </summary>
        [Fact]
        public void Package_StarterPackShowsItsGoodsAndItsCashBuyStaysUnpaid()
        {
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Shop");
            ShopWindow window = (ShopWindow)UIMgr.Instance.GetMainWindow(WindowType.shop);
            Touch(window, "Tabs/Special");
            Touch(ShopRow(window, 131), "Buy");
            SubWindow_ShopPackage package = (SubWindow_ShopPackage)UIMgr.Instance.GetSubWindow(SubWindowType.production);
            Assert.True(package.isVisible);
            Assert.True(package.packageRewardList.TrueForAll(item => item.gameObject.activeSelf));
            Assert.Equal("x300", package.packageRewardList[0].descStr.GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("¥490,000", package.priceTextOnly.text);
            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);

            Touch(package, "Buy");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(0, ShopMgr.Instance.GetBuyCount(131));
            Assert.Equal(gems, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
        }

        [Fact]
        public void Shop_ItemBoughtWithGoldPaysAndCountsAgainstItsLimit()
        {
            GDS_Shop goods = new GDS_Shop { ID = 9101, InName = "shop_gem", Category = GDE_ShopCategoryType.Gem, PriceType = GDE_PriceType.Gold,
                Price = 1000, GoodsType = GDE_ShopGoodsType.Gem, GoodsID = 50, DailyLimit = 1, BillingCode = "", Icon = "" };
            Sheet<GDS_ClientReader.GDS_ShopMgr>().DataList[goods.ID] = goods;
            server.seed.shopGoods.Add(new GameServerStandIn.SeedGoods { shopId = goods.ID, priceType = (int)GDE_PriceType.Gold, price = 1000, rewardType = (int)GDE_RewardType.Gem, rewardCount = 50 });

            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Shop");
            ShopWindow window = (ShopWindow)UIMgr.Instance.GetMainWindow(WindowType.shop);
            Touch(window, "Tabs/Gem");
            ShopItem item = ShopRow(window, goods.ID);
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            int gem = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);

            Touch(item, "Buy");
            RunUntil(() => 1 == ShopMgr.Instance.GetBuyCount(goods.ID));

            Assert.Equal(gold - 1000, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(gem + 50, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Equal("0/1", item.textDailyCount.text);
            Assert.False(ShopMgr.Instance.TryBuy(goods));
        }

        /// <summary>
        /// The random shop's third slot sells the archer 10021 for 100 gems (random shop row 3); its
        /// buy box buys it, the hero joins the account and the box closes.
        /// </summary>
        [Fact]
        public void RandomShop_HeroSlotBoughtInItsBuyBoxJoinsTheHeroes()
        {
            RandomShopWindow window = ShopRuneGuildTests.OpenRandomShop();
            int gem = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem), heroes = ActorDataMgr.Instance.actorCount;

            Touch(window, "Slots/3");
            SubWindow buy = UIMgr.Instance.GetSubWindow(SubWindowType.buyActorInfo);
            Assert.Equal(Helper_Account.ConvertGoodsNumber(100), buy.transform.Find("Actor/Buy/Price").GetComponent<UnityEngine.UI.Text>().text);
            Touch(buy, "Actor/Buy");
            RunUntil(() => window.randomShopItemArray[2].soldImageObj.activeSelf);

            Assert.Equal(gem - 100, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Equal(heroes + 1, ActorDataMgr.Instance.actorCount);
            Assert.Equal(2, server.seed.heroes.Count(h => 10021 == h.heroId));
            Assert.False(buy.isVisible);
        }

        [Fact]
        public void Shop_RealCashGoodsGoToTheStoreWhichLeavesThemUnpaid()
        {
            GDS_Shop goods = new GDS_Shop { ID = 9102, InName = "shop_cash", PriceType = GDE_PriceType.RealCash, Price = 1200, BillingCode = "gem_1", Icon = "" };
            int gem = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);

            Assert.True(ShopMgr.Instance.TryBuy(goods));
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());

            Assert.Equal(0, ShopMgr.Instance.GetBuyCount(goods.ID));
            Assert.Equal(gem, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
        }

        /// <summary>
        /// The owned rune popup of a held rune, as the hero window's rune inventory opens it: the
        /// inventory lists the runes by set, a set card shows its runes, a touched rune its popup.
        /// </summary>
        internal static SubWindow_HasItemInfo OpenRunePopup(RuneData rune)
        {
            TouchInventoryRune(rune);
            SubWindow_HasItemInfo popup = (SubWindow_HasItemInfo)UIMgr.Instance.GetSubWindow(SubWindowType.actorHasItemInfo);
            Assert.Same(rune, popup.runeSetUI.runeSlotUI.runeData);
            return popup;
        }

        /// <summary>
        /// The hero window from the lobby, its rune inventory open at the set of the rune, the rune touched.
        /// </summary>
        internal static HeroInfoWindow TouchInventoryRune(RuneData rune)
        {
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Hero");
            HeroInfoWindow window = (HeroInfoWindow)UIMgr.Instance.GetMainWindow(WindowType.actorInfo);
            Touch(window, "Inventory/Rune/Open");
            ScrollContent_RuneCardSlotUI sets = window.transform.Find("Inventory/Rune/Panel/Inven/All/Content").GetComponent<ScrollContent_RuneCardSlotUI>();
            Touch(Enumerable.Range(0, sets.itemCount).Select(sets.GetInstance).First(card => card.runeSetScript.ID == rune.runeScript.RuneSet).gameObject);
            ScrollContent_RuneSlotUI runes = window.transform.Find("Inventory/Rune/Panel/Inven/Set/Runes/Content").GetComponent<ScrollContent_RuneSlotUI>();
            Touch(Enumerable.Range(0, runes.itemCount).Select(runes.GetInstance).First(slot => slot.runeData == rune).gameObject);
            return window;
        }

        /// <summary>
        /// The popup's enhance button opens the enhance window with the gold of the rune's next step,
        /// which its enhance takes; a press lacking the next step's dust sends nothing.
        /// </summary>
        [Fact]
        public void Rune_InventoryRuneIsEnhancedForTheGoldItsWindowShows()
        {
            // the rune is worn by the knight
            server.seed.runes.Find(r => r.runeUid == 602).heroUid = 1001;
            LoginAgain();
            RuneData rune = RuneDataMgr.Instance.FindRune(602);
            int power = rune.EquipActorData.combatPower;
            SubWindow_HasItemInfo popup = OpenRunePopup(rune);
            // the popup shows the rune's name, its set's option, its main ability and its one sub ability by
            // their names; the other sub rows show their lock
            Assert.Equal("Fury Rune of Moon", Shown(popup, "Rune/Name"));
            Assert.Equal("2 set: Attack +15\n4 set: Attack +10%", Shown(popup, "Rune/SetOption"));
            Assert.Equal(new[] { "Max HP", "200", "Haste", "2" },
                new[] { "Ability/Name", "Ability/Value", "Sub1/Name", "Sub1/Open/Value" }.Select(path => Shown(popup, "Rune/" + path)));
            Assert.False(popup.transform.Find("Rune/Sub1/Lock").gameObject.activeSelf);
            Assert.True(popup.transform.Find("Rune/Sub2/Lock").gameObject.activeSelf);
            Assert.False(popup.transform.Find("Rune/Sub2/Name").gameObject.activeSelf);
            Assert.False(popup.transform.Find("Rune/Sub2/Open").gameObject.activeSelf);
            Touch(popup, "Enhance");
            SubWindow_RuneEnhance enhance = (SubWindow_RuneEnhance)UIMgr.Instance.GetSubWindow(SubWindowType.runeEnhance);
            GDS_RuneEnchant step = RuneDataMgr.GetEnchantScript(rune);
            Assert.Equal(Helper_Account.ConvertGoodsNumber(step.Gold), enhance.enhanceGoldText.localizeTarget.text);
            // the enhance window shows the main ability after the step, which the enhance brings
            string next = Shown(enhance, "Rune/Ability/Next");
            Assert.NotEqual(Shown(enhance, "Rune/Ability/Value"), next);

            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            Touch(enhance, "Enhance");
            RunUntil(() => 1 == rune.enchantLevel);
            Assert.Equal(gold - step.Gold, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(next, Shown(enhance, "Rune/Ability/Value"));
            // the wearer's combat power follows the rune's new level
            Assert.True(power < rune.EquipActorData.combatPower);

            // the seed's 40 dust pays the steps to level 2 (10, 20), not the third (30)
            Touch(enhance, "Enhance");
            RunUntil(() => 2 == rune.enchantLevel);
            Touch(enhance, "Enhance");
            Assert.False(NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(2, server.seed.runes.Find(r => r.runeUid == 602).level);
        }

        /// <summary>
        /// Runes received (nothing in the code fills the list: the test does, as the rune supply
        /// would) are shown by the lobby's rune window; its quick equip puts the rune on the team's
        /// hero with that slot free, and the window closes.
        /// </summary>
        [Fact]
        public void Rune_ReceivedRuneIsQuickEquippedOnTheTeamHero()
        {
            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Normal, BattleTeamMgr.Instance.currentTeamIndex, new ulong[] { 1001 });
            RunUntil(() => BattleTeamMgr.GetCurrentBattleTeam().IsExistMember(1001UL));
            RuneData rune = RuneDataMgr.Instance.FindRune(601);
            RuneRewardEquip.RuneEquipData.Add(rune.runeScript);
            EnterLobby();
            RuneRewardEquip window = (RuneRewardEquip)UIMgr.Instance.GetSubWindow(SubWindowType.rewardRuneEquip);
            RunUntil(() => window.Button_Group.activeSelf);
            Assert.Same(rune, window.runSetUI.runeSlotUI.runeData);
            Assert.True(window.Button_Quick.activeSelf);

            Touch(window, "Buttons/Quick");
            Touch(window, "Quick/Equip");
            RunUntil(() => !window.isVisible);
            Assert.Equal(1001UL, server.seed.runes.Find(r => r.runeUid == 601).heroUid);
            Assert.Equal(601UL, ActorDataMgr.Instance.GetActorData(1001).RuneInven.GetEquippedSerialID(rune.EquipSlot));
            Assert.Empty(RuneRewardEquip.RuneEquipData);
        }

        /// <summary>
        /// The popup's option change button opens the option change window, whose change rerolls the
        /// rune's free sub slot (its first) for the price of the sheet and plays that slot.
        /// </summary>
        [Fact]
        public void Rune_InventoryRuneOptionIsChangedInItsWindow()
        {
            RuneData rune = RuneDataMgr.Instance.FindRune(601);
            Touch(OpenRunePopup(rune), "OptionChange");
            subwindowRuneOptionChange window = (subwindowRuneOptionChange)UIMgr.Instance.GetSubWindow(SubWindowType.runeOptionChange);
            Assert.True(window.isVisible);
            subwindowRuneOptionChange.PlayAniIndex = -1;
            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);

            Touch(window, "Change");
            RunUntil(() => 0 == subwindowRuneOptionChange.PlayAniIndex);
            Assert.True(gems > CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            // the slot's ability animation ends the change's process screen, and the slot shows the sub ability
            // the server drew, its value on the sheet's scale (its row's base)
            RunUntil(() => !window.GOprocessRuneChangeOption.activeSelf);
            GDS_AbilityGroup drawn = GameDataSheetManager.GetData<GDS_AbilityGroup>(server.seed.runes.Find(r => r.runeUid == 601).abilitys[1].abilityId);
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_" + drawn.AbilityType), Shown(window, "Rune/Sub1/Name"));
            Assert.Equal(drawn.BaseAbility, float.Parse(Shown(window, "Rune/Sub1/Open/Value")));
        }

        [Fact]
        public void Rune_SetSkillsFollowTheRunesWornAndAFullSetAddsTheClassBonus()
        {
            Sheet<GDS_ClientReader.GDS_RuneSetMgr>().DataList[21] = new GDS_RuneSet { ID = 21, Set2PassiveSkill = 8801, Set4PassiveSkill = 8802, IconPath = "set21" };
            Sheet<GDS_ClientReader.GDS_SkillMgr>().DataList[8801] = new GDS_Skill { ID = 8801, SkillType = GDE_SkillType.Passive, PassiveAbilityType1 = GDE_AbilityType.AddAttackPower, PassiveAbility1 = 10 };
            Sheet<GDS_ClientReader.GDS_SkillMgr>().DataList[8802] = new GDS_Skill { ID = 8802, SkillType = GDE_SkillType.Passive, PassiveAbilityType1 = GDE_AbilityType.AddAttackPower, PassiveAbility1 = 15 };
            GDS_Actor actor = Sheet<GDS_ClientReader.GDS_ActorMgr>().DataList[10011];
            GDS_ActorClass actorClass = Sheet<GDS_ClientReader.GDS_ActorClassMgr>().DataList[actor.ClassType];

            RuneAbilityInfo[] runes = new RuneAbilityInfo[4];
            for (int i = 0; i < 4; ++i)
                runes[i] = new RuneAbilityInfo(AddRuneRow(5201 + i, 21, (GDE_RuneType)i).ID, 0, new List<DefAbility>());

            RuneSetInfo info = new RuneSetInfo();
            info.Apply(actor, new[] { runes[0], runes[1], null, null });
            Assert.Equal(new[] { 8801 }, info.runeSetSkills.ConvertAll(s => s.ID));
            Assert.False(info.isFullSet);

            info.Apply(actor, runes);
            Assert.Equal(new[] { 8801, 8802 }, info.runeSetSkills.ConvertAll(s => s.ID));
            Assert.Equal(25f, info.runeSetAbilList.Find(a => a.eAbilType == GDE_AbilityType.AddAttackPower).fAbilValue);
            Assert.Equal(actorClass.FullRuneBonusAbilityType, info.fullSetAbil.eAbilType);
            Assert.Equal(actorClass.FullRuneBonusAbility, info.fullSetAbil.fAbilValue);
        }

        [Fact]
        public void Rune_CraftOfTheWindowTakesTheJewelsDustAndGoldItsRowNames()
        {
            GDS_RuneCraft craft = GameDataSheetManager.GetData<GDS_RuneCraft>(1);
            EnterLobby();
            TouchBuilding(UnityEngine.Object.FindObjectOfType<Lobby>(), "WorkShop");
            Touch(UIMgr.Instance.GetSubWindow(SubWindowType.selectWorkShop), "Rune");
            RuneWorkShopWindow window = (RuneWorkShopWindow)UIMgr.Instance.GetMainWindow(WindowType.runeWorkShop);
            EngineLoop.Frame();
            Touch(window.scrollContent.GetInstance(0).gameObject);
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold), dust = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.RuneDust);
            int jewels = ItemInfoMgr.Instance.GetItemCount(craft.ReqRuneJewel);
            // the craft panel names the set, its gold cost and the jewels and dust held against the row's
            Assert.Equal(LocalizeMgr.GetLocalizeString("rune_set_1"), Shown(window, "Craft/Name"));
            Assert.Equal(Helper_Account.ConvertGoodsNumber(craft.ReqGold), Shown(window, "Craft/Make/Cost"));
            Assert.StartsWith(jewels + "<color=#B0997DFF>/" + craft.ReqRuneJewelCount, Shown(window, "Craft/Jewel/Count"));
            Assert.StartsWith(dust + "<color=#B0997DFF>/" + craft.ReqRuneDustCount, Shown(window, "Craft/Dust/Count"));
            RuneData crafted = null;
            RuneDataMgr.eventAddedEquipRune += rune => crafted = rune;

            Touch(window, "Craft/Make");
            RunUntil(() => null != crafted);

            Assert.Equal(craft.ResultRune, crafted.runeScript.ID);
            // the result panel's add button closes it
            Touch(window, "Result/Add");
            Assert.False(window.runeRewardWindow.gameObject.activeSelf);
            Assert.Equal(gold - craft.ReqGold, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(dust - craft.ReqRuneDustCount, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.RuneDust));
            Assert.Equal(jewels - craft.ReqRuneJewelCount, ItemInfoMgr.Instance.GetItemCount(craft.ReqRuneJewel));
        }

        [Fact]
        public void Alchemy_TransmuteOfThePickedMaterialTakesItAndTheGoldAndGivesTheResult()
        {
            EnterLobby();
            TouchBuilding(UnityEngine.Object.FindObjectOfType<Lobby>(), "WorkShop");
            Touch(UIMgr.Instance.GetSubWindow(SubWindowType.selectWorkShop), "Alchemy");
            AlchemyWorkShopWindow window = (AlchemyWorkShopWindow)UIMgr.Instance.GetMainWindow(WindowType.alchemyWorkShop);
            EngineLoop.Frame();
            // transmute row 1: three 1001 and 1000 gold make one 1002 (of 1001, the seed's ten and today's attendance one)
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            Assert.Equal(11, ItemInfoMgr.Instance.GetItemCount(1001));

            Touch(window, "Groups/Rune/Slot0");
            Assert.Equal("11/3", window.materialCount.text);
            Touch(window, "Transmute");
            RunUntil(() => window.IsProcess && 8 == ItemInfoMgr.Instance.GetItemCount(1001));

            Assert.Equal(4, ItemInfoMgr.Instance.GetItemCount(1002));
            Assert.Equal(gold - 1000, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal("8/3", window.materialCount.text);
            Assert.Equal("4", window.resultCount.text);
        }

        [Fact]
        public void Accessory_LevelFollowsTheExpSheetOfItsGroup()
        {
            var rows = Sheet<GDS_ClientReader.GDS_AccessoryExpMgr>().DataList;
            rows[9301] = new GDS_AccessoryExp { ID = 9301, AccGroup = 93, AccLv = 2, AccExp = 100 };
            rows[9302] = new GDS_AccessoryExp { ID = 9302, AccGroup = 93, AccLv = 3, AccExp = 250 };
            int min, max;

            Assert.Equal(1, Helper_Accessory.FIndAccLevel(93, 99, out min, out max));
            Assert.Equal((0, 100), (min, max));
            Assert.Equal(2, Helper_Accessory.FIndAccLevel(93, 249, out min, out max));
            Assert.Equal((100, 250), (min, max));
            Assert.Equal(3, Helper_Accessory.FIndAccLevel(93, 900, out min, out max));
            Assert.Equal((250, 250), (min, max));
        }

        [Fact]
        public void Accessory_SaleGivesTheSellPriceTheClientShows()
        {
            AccessoryDataMgr.Instance.TryAccessoryList();
            RunUntil(() => null != AccessoryDataMgr.Instance.FindAccessory(701));
            AccessoryData accessory = AccessoryDataMgr.Instance.FindAccessory(701);
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold), price = Helper_Accessory.GetAccessorySellPrice(accessory);

            AccessoryDataMgr.Instance.TrySellAccessory(new List<AccessoryData> { accessory });
            RunUntil(() => null == AccessoryDataMgr.Instance.FindAccessory(701));

            Assert.Equal(gold + price, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
        }

        [Fact]
        public void Mail_ReceivedRewardReachesTheAccountAndLeavesTheBox()
        {
            // the lobby's mail icon opens the mailbox, which lists the mails of its first tab
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Mail");
            MailBoxWindow mailbox = UnityEngine.Object.FindObjectOfType<MailBoxWindow>();
            RunUntil(() => 0 < MailDataMgr.Instance.mailList.Count);
            // the touch cleared the lobby's new mail marker; the list's mails light it again
            Assert.True(UnityEngine.Object.FindObjectOfType<LobbyUI>().transform.Find("Mail/New").gameObject.activeSelf);
            MailListData mail = MailDataMgr.Instance.mailList[0];
            ScrollContent_MailboxListItem rows = mailbox.GetComponentInChildren<ScrollContent_MailboxListItem>();
            Assert.Equal(1, rows.itemCount);
            int gem = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);

            Touch(mailbox, "ReceiveAll");
            RunUntil(() => 0 < MailDataMgr.Instance.receivedMailList.Count);

            Assert.Equal(gem + mail.rewardCount, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Null(MailDataMgr.Instance.FindMail(mail.mailID));
            Assert.Equal(0, rows.itemCount);
            // the lobby's new mail badge goes with the last mail
            Assert.False(UnityEngine.Object.FindObjectOfType<LobbyUI>().GetComponentInChildren<LobbyUI_Mail>().newMailImage.activeSelf);

            // the gain list shows what came, its ok closes it
            SubWindow gained = UIMgr.Instance.GetSubWindow(SubWindowType.mailGain);
            RunUntil(() => gained.isVisible);
            Assert.EndsWith(" x" + mail.rewardCount, gained.GetComponentInChildren<GainListItem>().descText.text);
            Touch(gained, "Ok");
            RunUntil(() => !gained.isVisible);
        }

        [Fact]
        public void Mission_RewardReadyListsFirstAndIsTakenOnce()
        {
            // the shipped daily missions: arena (3 battles, 10 gems) and scenario (5 maps)
            server.seed.missions.Add(new DefMission { dayType = (int)GDE_MissionDayType.Daily, missionType = (int)GDE_MissionType.Arena, count = 3 });
            server.seed.missions.Add(new DefMission { dayType = (int)GDE_MissionDayType.Daily, missionType = (int)GDE_MissionType.Scenario, count = 1 });
            MissionMgr.Instance.TryMissionList();
            RunUntil(() => MissionMgr.Instance.GetMissionList(GDE_MissionDayType.Daily).Exists(m => m.IsMissionItemFlag(MissionItemFlag.Reward)));

            List<MissionItemData> list = MissionMgr.Instance.GetMissionList(GDE_MissionDayType.Daily);
            Assert.Equal(GDE_MissionType.Arena, list[0].type);

            GDE_MissionType rewarded = GDE_MissionType.None;
            MissionMgr.eventReceiveReward += type => rewarded = type;
            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);
            MissionMgr.Instance.TryMissionReward(GDE_MissionDayType.Daily, GDE_MissionType.Arena);
            RunUntil(() => GDE_MissionType.Arena == rewarded);
            Assert.Equal(gems + 10, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));

            list = MissionMgr.Instance.GetMissionList(GDE_MissionDayType.Daily);
            Assert.Equal(GDE_MissionType.Scenario, list[0].type);
            Assert.True(list[1].IsMissionItemFlag(MissionItemFlag.Receive));
            Assert.Equal(1, MissionMgr.Instance.GetClearCount(GDE_MissionDayType.Daily));
        }

        /// <summary>
        /// The temple lists its summons, the shop's single and tenfold summons among them: one gives a hero,
        /// the other ten, each drawn from its gacha pool (knight, archer, mage), for the gems of its row.
        /// </summary>
        [Fact]
        public void Temple_SingleAndTenfoldSummonsGiveTheirHeroesOfThePool()
        {
            EnterLobby();
            TouchBuilding(UnityEngine.Object.FindObjectOfType<Lobby>(), "Temple");
            TempleWindow window = (TempleWindow)UIMgr.Instance.GetMainWindow(WindowType.temple);
            ScrollContent_TempleItem rows = window.GetComponentInChildren<ScrollContent_TempleItem>();
            int heroes = ActorDataMgr.Instance.actorCount;
            // the mileage the temple asks on open comes first
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            System.Func<int, GameObject> row = id => Enumerable.Range(0, rows.itemCount).Select(rows.GetInstance).First(item => null != item.curShopData && id == item.curShopData.ID).gameObject;

            Touch(row(161));
            RunUntil(() => heroes + 1 == ActorDataMgr.Instance.actorCount);
            Assert.Equal(300 - 30, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Touch(row(162));
            RunUntil(() => heroes + 11 == ActorDataMgr.Instance.actorCount);

            Assert.Equal(10, TempleMgr.Instance.lastSummonActors.Count);
            Assert.All(TempleMgr.Instance.lastSummonActors, actor => Assert.Contains(actor.actorID, new[] { 10011, 10021, 10031 }));
            Assert.Equal(300 - 30 - 270, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            UIMgr.CloseAllWindow();
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<TempleWindow>(), temple => temple.gameObject.activeInHierarchy);
        }

        [Fact]
        public void Temple_SelectorScrollPickedInItsListSummonsTheHeroItNames()
        {
            Sheet<GDS_ClientReader.GDS_ItemMgr>().DataList[9801] = new GDS_Item { ID = 9801, InName = "select_knight", ItemType = GDE_ItemType.ActorSelect, Param = 10011, Param2 = 1, IconPath = "" };
            server.seed.items.Add(new DefItem { itemId = 9801, count = 1 });
            ItemInfoMgr.Instance.SetItemCount(9801, 1);
            EnterLobby();
            TouchBuilding(UnityEngine.Object.FindObjectOfType<Lobby>(), "Temple");
            TempleWindow window = (TempleWindow)UIMgr.Instance.GetMainWindow(WindowType.temple);
            Touch(window, "Tabs/Select");
            TempleSelectSummonList list = window.GetComponentInChildren<TempleSelectSummonList>();
            ScrollContent_TempleItem content = list.TempleScrollRect.content.GetComponent<ScrollContent_TempleItem>();
            Assert.Equal(1, content.itemCount);

            Touch(content.GetInstance(0).gameObject);
            Assert.True(list.selectActorInfo.gameObject.activeSelf);
            Assert.True(list.selectActorInfo.btnSelectSummon.interactable);
            bool summoned = false;
            TempleMgr.eventUpdateActorSummonList += () => summoned = true;
            Touch(window, "Lists/Select/Info/Summon");
            RunUntil(() => summoned);

            Assert.Equal(10011, TempleMgr.Instance.lastSummonActors[0].actorID);
            Assert.Equal(0, ItemInfoMgr.Instance.GetItemCount(9801));
        }

        [Fact]
        public void Temple_MileageGaugeOpensItsWindowWhoseRewardTakesTheReachedStep()
        {
            // the seed's hero mileage 12 reached step 1 (10 mileage: item 1001)
            EnterLobby();
            TouchBuilding(UnityEngine.Object.FindObjectOfType<Lobby>(), "Temple");
            RunUntil(() => 12 == TempleMgr.Instance.GetMileage(eMileageType.MILT_ACTOR));
            Touch(UIMgr.Instance.GetMainWindow(WindowType.temple), "Mileage");
            subwindowMileage window = (subwindowMileage)UIMgr.Instance.GetSubWindow(SubWindowType.gachaMileage);
            RunUntil(() => window.gameObject.activeSelf);
            EngineLoop.Frame();
            Assert.True(window.MileageRewardCurrent.RewardButton.interactable);
            int jewels = ItemInfoMgr.Instance.GetItemCount(1001);

            Touch(window, "Current/Reward");
            RunUntil(() => 2 == TempleMgr.Instance.GetMileage(eMileageType.MILT_ACTOR));
            Assert.Equal(jewels + 1, ItemInfoMgr.Instance.GetItemCount(1001));
            Assert.False(window.MileageRewardCurrent.RewardButton.interactable);
            Assert.Equal(2, server.seed.mileages[0]);
        }

        [Fact]
        public void Temple_ProbabilityLinkOpensTheOddsOnTheHeroTabAndItsToggleShowsTheEquipment()
        {
            EnterLobby();
            TouchBuilding(UnityEngine.Object.FindObjectOfType<Lobby>(), "Temple");
            Touch(UIMgr.Instance.GetMainWindow(WindowType.temple), "Probability");
            SubWindow_Probablity window = (SubWindow_Probablity)UIMgr.Instance.GetSubWindow(SubWindowType.probablity);
            RunUntil(() => window.gameObject.activeSelf);
            Assert.True(window.m_ActorProbablityGroup.activeSelf);
            Assert.False(window.m_AccessoryProbabilityGroup.activeSelf);

            Touch(window, "Tabs/Accessory");
            Assert.False(window.m_ActorProbablityGroup.activeSelf);
            Assert.True(window.m_AccessoryProbabilityGroup.activeSelf);
        }

        /// <summary>
        /// The temple's combine tab lists the heroes the combine sheet makes; the mage's panel takes a
        /// max-level knight and archer in its two material slots and combines them for its gold.
        /// </summary>
        [Fact]
        public void Temple_CombineOfTwoMaxLevelHeroesGivesTheMage()
        {
            // 348100 starts level 60, the grade 3 max
            server.seed.heroes.Add(new DefHero { heroUid = 2001, heroId = 10011, exp = 348100 });
            server.seed.heroes.Add(new DefHero { heroUid = 2002, heroId = 10021, exp = 348100 });
            NetworkMgr.GetInstance().TryLogin("tester", "secret");
            RunUntil(() => null != ActorDataMgr.Instance.GetActorData(2002));
            EnterLobby();
            TouchBuilding(UnityEngine.Object.FindObjectOfType<Lobby>(), "Temple");
            TempleWindow window = (TempleWindow)UIMgr.Instance.GetMainWindow(WindowType.temple);
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Touch(window, "Tabs/Combine");
            ScrollContent_ActorCardSlotUI results = window.transform.Find("Lists/Combine/List/Content").GetComponent<ScrollContent_ActorCardSlotUI>();
            Touch(results.GetInstance(0).gameObject);
            ScrollContent_TempleActorCombineItem heroes = window.transform.Find("Lists/Combine/Selecter/List/Content").GetComponent<ScrollContent_TempleActorCombineItem>();
            foreach (string slot in new[] { "Stuff0", "Stuff1" })
            {
                Touch(window, "Lists/Combine/Sub/" + slot);
                Touch(heroes.GetInstance(0).gameObject);
                Touch(window, "Lists/Combine/Selecter/Add");
            }
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold), count = ActorDataMgr.Instance.actorCount;

            Touch(window, "Lists/Combine/Sub/Combine");
            RunUntil(() => null == ActorDataMgr.Instance.GetActorData(2002));
            Assert.Equal(count - 1, ActorDataMgr.Instance.actorCount);
            Assert.Contains(ActorDataMgr.Instance.actorDatas, actor => 10031 == actor.actorID && 1003 != actor.actorSerialID);
            Assert.Equal(gold - GameDataSheetManager.GetData<GDS_ActorCombine>(1).Price, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
        }
    }
}
