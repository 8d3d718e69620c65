using UnityEngine;
using Xunit;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// Economy and guild parts started from their windows' buttons: rune option change, the sell
    /// list, the special shop, the package and gift windows, guild join requests and posts, and
    /// the guild war's matching and attack and defense entries,
    /// through the managers and the game server stand-in.
    /// </summary>
    public class ShopRuneGuildTests : ManagerFixture
    {
        static T SubWindow<T>(SubWindowType _type) where T : SubWindow
        {
            return (T)UIMgr.Instance.GetSubWindow(_type);
        }

        static void Idle()
        {
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            EngineLoop.Frame();
        }

        /// <summary>A rune of two sub options (3.0 each) given to the account and listed by the client.</summary>
        RuneData OwnedRune(ulong uid)
        {
            server.seed.runes.Add(new DefRune { runeUid = uid, runeId = 3001, abilitys = { new DefAbility { abilityId = 101, value = 200 }, new DefAbility { abilityId = 201, value = 30 }, new DefAbility { abilityId = 202, value = 30 } } });
            RuneDataMgr.Instance.TryRuneList();
            RunUntil(() => null != RuneDataMgr.Instance.FindRune(uid));
            return RuneDataMgr.Instance.FindRune(uid);
        }

        static subwindowRuneOptionChange OpenOptionChange(RuneData rune)
        {
            Touch(EconomyTests.OpenRunePopup(rune), "OptionChange");
            return SubWindow<subwindowRuneOptionChange>(SubWindowType.runeOptionChange);
        }

        [Fact]
        public void Rune_OptionChangeKeepsTheFixedSubSlotAndRerollsTheNextFreeOne()
        {
            RuneData rune = OwnedRune(7301);
            subwindowRuneOptionChange window = OpenOptionChange(rune);
            subwindowRuneOptionChange.PlayAniIndex = -1;

            Touch(window, "Slots/0/Fix");
            Touch(window, "Change");
            RunUntil(() => 1 == subwindowRuneOptionChange.PlayAniIndex);

            // sub slot 0 was fixed, so sub slot 1 (ability index 2) changed as the server drew it
            Assert.Equal(server.seed.runes.Find(r => r.runeUid == 7301).abilitys[2].value * 0.1f, rune.AbilityInfo.Abilitys[2].abilValue, 3);
            Assert.Equal(3f, rune.AbilityInfo.Abilitys[1].abilValue, 3);
            Assert.False(window.SelectgameObjects[0].activeSelf);
            Assert.True(window.SelectgameObjects[1].activeSelf);
        }

        /// <summary>
        /// With both sub slots fixed the server has no slot to draw: nothing changes or is paid, and
        /// the window's process screen ends.
        /// </summary>
        [Fact]
        public void Rune_OptionChangeWithEverySubSlotFixedEndsItsProcess()
        {
            RuneData rune = OwnedRune(7301);
            subwindowRuneOptionChange window = OpenOptionChange(rune);
            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);

            Touch(window, "Slots/0/Fix");
            Touch(window, "Slots/1/Fix");
            Touch(window, "Change");
            Assert.True(window.GOprocessRuneChangeOption.activeSelf);
            RunUntil(() => !window.GOprocessRuneChangeOption.activeSelf);

            Assert.Equal(gems, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Equal(3f, rune.AbilityInfo.Abilitys[1].abilValue, 3);
            Assert.Equal(3f, rune.AbilityInfo.Abilitys[2].abilValue, 3);
        }

        [Fact]
        public void Sell_RuneInventorySellButtonSellsThePickedRuneForItsSheetPrice()
        {
            // nothing in the code turns the rune sell mode on: the test does
            RuneData rune = RuneDataMgr.Instance.FindRune(602);
            int price = rune.runeScript.SellPrice;
            RuneDataMgr.Instance.SetSellMode(true);
            HeroInfoWindow window = EconomyTests.TouchInventoryRune(rune);
            Assert.True(rune.IsCheck);

            Touch(window, "Inventory/Rune/Panel/Inven/Sell/Buttons/Sell");
            SubWindow_SellList sellList = SubWindow<SubWindow_SellList>(SubWindowType.sellList);
            EngineLoop.Frame();
            Assert.True(sellList.gameObject.activeSelf);
            Assert.Equal(price.ToString(), sellList.priceText.key);

            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            Touch(sellList, "Sell");
            RunUntil(() => null == RuneDataMgr.Instance.FindRune(602));
            EngineLoop.Frame();
            Assert.Equal(gold + price, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.False(sellList.gameObject.activeSelf);
            Assert.DoesNotContain(server.seed.runes, r => r.runeUid == 602);
        }

        [Fact]
        public void Shop_AnniversaryShopListsTheEventGoodsMarksTheBoughtOneSoldAndTheLobbyButtonLeaves()
        {
            GDS_Shop goods = new GDS_Shop { ID = 9701, InName = "event_box", Category = GDE_ShopCategoryType.Event, PriceType = GDE_PriceType.Gold, Price = 500, EventLimit = 1, GoodsType = GDE_ShopGoodsType.Gem, BillingCode = "", Icon = "" };
            GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopMgr>().DataList[goods.ID] = goods;
            server.seed.shopGoods.Add(new GameServerStandIn.SeedGoods { shopId = goods.ID, priceType = (int)GDE_PriceType.Gold, price = 500, rewardType = (int)GDE_RewardType.Gem, rewardCount = 5 });
            EnterLobby();
            LobbyUI lobby = Object.FindObjectOfType<LobbyUI>();
            Assert.True(lobby.anniversoryEventShop.activeSelf);
            Touch(lobby, "AnniversaryShop");
            SubWindow_AnniversaryShop shop = SubWindow<SubWindow_AnniversaryShop>(SubWindowType.anniversaryShop);
            EngineLoop.Frame();
            AnniversaryShopListItem item = shop.anniversaryshopItemArray[0];
            Assert.Equal("500", item.priceText.text);
            Assert.False(item.soldImageObj.activeSelf);
            Assert.False(shop.anniversaryshopItemArray[1].gameObject.activeSelf);

            Touch(item.gameObject);
            RunUntil(() => item.soldImageObj.activeSelf);
            Assert.Equal(1, ShopMgr.Instance.GetBuyCount(goods.ID));
            Assert.False(ShopMgr.Instance.TryBuy(goods));
            // the event goods sold out, the lobby's event shop button leaves
            RunUntil(() => !lobby.anniversoryEventShop.activeSelf);
        }

        [Fact]
        public void SpecialShop_DungeonCategoryListsTheSheetGoodsAndBuysOneForDungeonTokens()
        {
            // special dungeon shop row 1: rune 3001 for 100 dungeon tokens, 2 a week
            server.seed.currencies.Add(new DefCurrency { type = (int)GDE_PriceType.DungeonToken, value = 250 });
            CurrencyMgr.Instance.SetCurrency(GDE_PriceType.DungeonToken, 250);
            // nothing in the code opens the special shop (UIControl_ShopWindow has no click handler)
            EnterLobby();
            SpecialShopWindow window = (SpecialShopWindow)UIMgr.OpenWindow(WindowType.specialShop);
            Touch(window, "Tabs/Dungeon");
            ScrollContent_ShopItem content = window.shopItemGroup.shopScrollRect.content.GetComponent<ScrollContent_ShopItem>();
            Assert.Equal(2, content.itemCount);
            Assert.True(window.specialDungeonPointObj.activeSelf);
            ShopItem item = content.GetInstance(0);
            Assert.Equal("2/2", item.textDailyCount.text);
            int runes = RuneDataMgr.Instance.runeCount;

            Touch(item.transform.Find("Buy").gameObject);
            RunUntil(() => "1/2" == item.textDailyCount.text);
            Assert.Equal(150, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.DungeonToken));
            // the rune reaches the client's inventory, as on the server
            Assert.Equal(runes + 1, RuneDataMgr.Instance.runeCount);
            Assert.Contains(RuneDataMgr.Instance.runeDatas, r => 3001 == r.runeID && server.seed.runes.Exists(d => d.runeUid == r.runeSerialID));
        }

        [Fact]
        public void LevelupPackage_BoughtPackageGivesTheRewardOfAReachedLevelOnce()
        {
            // the package (shop 141) is paid with real cash, which the store never takes here: the
            // seed holds it bought; the account's level 12 reaches the rewards of levels 5 and 10
            server.seed.shopBuyCounts[141] = 1;
            ShopMgr.Instance.TryShopLimitList();
            RunUntil(() => GameEventMgr.IsLevelupPackageBought());
            EnterLobby();
            Touch(Object.FindObjectOfType<LobbyUI>(), "LevelUpPack");
            SubWindow_LevelupPackage window = SubWindow<SubWindow_LevelupPackage>(SubWindowType.levelupPack);
            ScrollContent_LevelupPackage content = window.levelupPackageScrollRect.content.GetComponent<ScrollContent_LevelupPackage>();
            EngineLoop.Frame();
            Assert.Equal(4, content.itemCount);
            Assert.False(window.btnBuy.interactable);
            LevelupPackageItem item = content.GetInstance(0);
            Assert.True(item.rewardButton.interactable);
            Assert.Equal("100", item.rewardValueText.text);

            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);
            Touch(item, "Reward");
            RunUntil(() => GameEventMgr.Instance.IsLevelupPackageReward(5));
            EngineLoop.Frame();
            Assert.Equal(gems + 100, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.Contains(5, server.seed.levelupRewardLevels);
            // the level 10 reward lists first now and the taken one last
            Assert.Equal("200", content.GetInstance(0).rewardValueText.text);
            Assert.False(content.GetInstance(3).rewardButton.interactable);

            GameEventMgr.Instance.TryLevelupPackageReward(141, 5);
            Idle();
            Assert.Equal(gems + 100, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
        }

        [Fact]
        public void LobbyShopPack_ShowsTheStarterPackWhoseCashBuyStaysUnpaid()
        {
            // lobby shop row 1 names the starter pack (shop 131: package 1 of four entries, real cash, once)
            EnterLobby();
            Touch(Object.FindObjectOfType<LobbyUI>(), "StarterPack");
            subwindow_LobbyShopPack window = SubWindow<subwindow_LobbyShopPack>(SubWindowType.lobbyShopPack);
            EngineLoop.Frame();
            Assert.True(window.productionObject.gameObject.activeSelf);
            Assert.False(window.levelupPackObject.gameObject.activeSelf);
            Assert.True(window.productionObject.packageRewardList.TrueForAll(item => item.gameObject.activeSelf));
            Assert.Equal("1/1", window.productionObject.limitText.text);
            // 490000 of the sheet, its comma after the third digit
            Assert.Equal("¥490,000", window.productionObject.priceTextOnly.text);
            int gems = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);

            Touch(window, "Production/Buy");
            Idle();
            Assert.Equal("1/1", window.productionObject.limitText.text);
            Assert.Equal(0, ShopMgr.Instance.GetBuyCount(131));
            Assert.Equal(gems, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
            Assert.False(server.seed.shopBuyCounts.ContainsKey(131));
        }

        [Fact]
        public void SpecialGift_ShowsEachBeginnerDayWithTheLayoutOfItsRewardCount()
        {
            // seven beginner days of two rewards each; the window holds a row of four layouts for each
            EnterLobby();
            LobbyUI ui = Object.FindObjectOfType<LobbyUI>();
            Touch(ui, "SubMenu/Open");
            Touch(ui, "SubMenu/Panel/SpecialGift");
            SubWindow_SpecialGift gift = SubWindow<SubWindow_SpecialGift>(SubWindowType.specialGift);
            EngineLoop.Frame();
            SpecialGiftItemType[] day1 = gift.giftItemArray[0].itemTypeArray;
            Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(day1, layout => layout.gameObject.activeSelf));
            Assert.Equal(Helper_Account.ConvertGoodsNumber(5000), day1[1].rewardItemArray[0].rewardImage.rewardText.text);
            Assert.Equal(Helper_Account.ConvertGoodsNumber(1000), day1[1].rewardItemArray[1].rewardImage.rewardText.text);
            Assert.True(gift.giftItemArray[6].gameObject.activeSelf);
        }

        [Fact]
        public void AfterGift_OpensOnTheFirstGradeFiveTrackOfTheDailyRewardSheetAndItsTabsSwitchTrack()
        {
            // daily reward row 1 (first grade 5 evolution): gems 10 to 50 on days 1 to 5
            EnterLobby();
            LobbyUI ui = Object.FindObjectOfType<LobbyUI>();
            Touch(ui, "SubMenu/Open");
            Touch(ui, "SubMenu/Panel/AfterGift");
            SubWindow_AfterGift gift = SubWindow<SubWindow_AfterGift>(SubWindowType.afterGift);
            EngineLoop.Frame();
            Assert.True(gift.promoteGroup.gameObject.activeSelf);
            Assert.Equal("daily_reward_1", gift.promoteGroup.titleText.key);
            Assert.Equal("5", gift.promoteGroup.itemArray[4].dayText.text);
            Assert.Equal(Helper_Account.ConvertGoodsNumber(50), gift.promoteGroup.itemArray[4].rewardItem.rewardImage.rewardText.text);

            // the second tab, the first grade 6 track of row 2
            Touch(gift, "Tabs/FirstGrade6");
            Assert.Equal("daily_reward_2", gift.promoteGroup.titleText.key);
        }

        /// <summary>
        /// The lobby's random shop building opens the shop with the goods the server listed.
        /// </summary>
        internal static RandomShopWindow OpenRandomShop()
        {
            EnterLobby();
            TouchBuilding(UnityEngine.Object.FindObjectOfType<Lobby>(), "RandomShop");
            RandomShopWindow window = (RandomShopWindow)UIMgr.Instance.GetMainWindow(WindowType.randomShop);
            RunUntil(() => 0 < ShopMgr.Instance.randomShopItems.Count);
            EngineLoop.Frame();
            return window;
        }

        /// <summary>
        /// The random shop's second slot sells rune 3001 (random shop row 2); its buy box buys it and
        /// the rune, with the slot's abilities, reaches the client's inventory.
        /// </summary>
        [Fact]
        public void RandomShop_RuneSlotBoughtInItsBuyBoxReachesTheInventory()
        {
            RandomShopWindow window = OpenRandomShop();
            // its reset timer shows the time left to the stand-in's next midnight (UTC): the time shown ends within
            // a second of a midnight, whichever day it is
            System.DateTime end = System.DateTime.UtcNow + System.TimeSpan.Parse(window.remainTimeText.text);
            Assert.InRange((end.AddHours(12).Date - end).TotalSeconds, -1, 1);
            RandomShopListItem item = window.randomShopItemArray[1];
            int runes = RuneDataMgr.Instance.runeCount;

            Touch(window, "Slots/2");
            SubWindow_BuyRuneInfo buy = SubWindow<SubWindow_BuyRuneInfo>(SubWindowType.buyRuneInfo);
            Assert.True(buy.isVisible);
            GDS_RandomShop row = GameDataSheetManager.GetData<GDS_RandomShop>(2);
            int price = CurrencyMgr.Instance.GetCurrency(row.PriceType);
            Touch(buy, "Info/Buy");
            RunUntil(() => item.soldImageObj.activeSelf);

            Assert.Equal(price - row.Price, CurrencyMgr.Instance.GetCurrency(row.PriceType));
            Assert.Equal(runes + 1, RuneDataMgr.Instance.runeCount);
            // the slot's rune: its one ability, Attack 20
            Assert.Contains(RuneDataMgr.Instance.runeDatas, r => 3001 == r.runeID && 1 == r.AbilityInfo.Abilitys.Count && 20f == r.AbilityInfo.Abilitys[0].abilValue
                && server.seed.runes.Exists(d => d.runeUid == r.runeSerialID));
        }

        [Fact]
        public void Guild_JoinRequestsShowAndAreAcceptedOrRefused()
        {
            server.seed.guildJoinRequests.Add(new DefGuildMember { accountUid = 30001, nickname = "Newbie", level = 5 });
            server.seed.guildJoinRequests.Add(new DefGuildMember { accountUid = 30002, nickname = "Lurker", level = 3 });
            GuildWindow window = GuildTests.OpenGuild();
            Touch(window, "After/Tabs/Requests");

            After_GuildRecive recive = window.guildJoinAfter.guildRecive;
            RunUntil(() => 2 == recive.scrollContent.itemCount);
            Assert.Equal("2", recive.reciveCountText.text);
            Assert.Equal("Lv.5 Newbie", recive.scrollContent.GetInstance(0).levelNameText.text);

            Touch(recive.scrollContent.GetInstance(0), "Accept");
            RunUntil(() => 1 == recive.scrollContent.itemCount);
            Assert.True(GuildMgr.Instance.myGuildInfo.members.ContainsKey(30001));
            Assert.Equal("1", recive.reciveCountText.text);

            Touch(window, "After/Requests/RefuseAll");
            RunUntil(() => 0 == recive.scrollContent.itemCount);
            Assert.False(GuildMgr.Instance.myGuildInfo.members.ContainsKey(30002));
            Assert.True(recive.emptyMessageObj.activeSelf);
            Assert.Empty(server.seed.guildJoinRequests);
        }

        [Fact]
        public void Guild_BoardShowsThePostsAndTakesANewOne()
        {
            server.seed.guildLogs[501].Add(new DefGuildLog { logUid = 1, accountUid = 10002, nickname = "Friend", logType = (int)GuildLogTypeCL.Post, value3 = "hello" });
            GuildWindow window = GuildTests.OpenGuild();
            Touch(window, "After/Tabs/Board");
            After_GuildMessage board = window.guildJoinAfter.guildMessage;
            RunUntil(() => 1 == GuildMgr.Instance.postHandler.Count(GuildLogTypeCL.Post));
            Assert.Equal("hello", board.GetComponentInChildren<GuildMessageListItem>().otherMessageUI.messageText.text);

            board.inputMessage.text = "see you at the siege";
            Touch(window, "After/Board/Write");
            RunUntil(() => 2 == GuildMgr.Instance.postHandler.Count(GuildLogTypeCL.Post));

            GuildMessageListItem mine = board.GetComponentsInChildren<GuildMessageListItem>()[1];
            Assert.True(mine.myMessageUI.gameObject.activeSelf);
            Assert.Equal("see you at the siege", mine.myMessageUI.messageText.text);
            Assert.Equal("", board.inputMessage.text);
        }

        [Fact]
        public void Siege_DefenseSettingEntersThePickedDefenders()
        {
            server.seed.gwarSeason.isRegister = true;
            GuildSiegeLobbyWindow lobby = GuildTests.OpenSiegeLobby();
            // the registration the season info brings shows the defense setting
            Assert.True(lobby.defenseSettingObj.activeSelf);

            Touch(lobby, "DefenseSetting");
            GuildSiegeSub_Member member = SubWindow<GuildSiegeSub_Member>(SubWindowType.guildSiegeMember);
            RunUntil(() => member.gameObject.activeSelf);
            Assert.Equal(1, member.scrollContent.itemCount);
            Touch(member.scrollContent.GetInstance(0).gameObject);
            Touch(member, "OK");
            RunUntil(() => 1 == GuildWarMgr.Instance.seasonInfo.defenseEntryCount);
            EngineLoop.Frame();
            Assert.False(member.gameObject.activeSelf);
        }
    }
}
