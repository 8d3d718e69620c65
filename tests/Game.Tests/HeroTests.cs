using System.Collections.Generic;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Hero jobs through their windows: the request leaves, the stand-in answers, and the answer
    /// reaches ActorDataMgr/BattleTeamMgr and the window. Seed heroes: 1001 knight (fire, exp 1200,
    /// level 4), 1002 archer (water, exp 800, level 3), 1003 mage (earth, grade 4, locked).
    /// </summary>
    public class HeroTests : ManagerFixture
    {
        static T Make<T>(string name, Transform parent = null) where T : Component
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// A card list whose items are actor cards that take touches and drags.
        /// </summary>
        static ScrollContent_ActorCardSlotUI MakeCardList(GameSlotType slot_type)
        {
            GameObject prefab = new GameObject("card");
            prefab.AddComponent<ActorCardSlotUI>();
            prefab.AddComponent<TouchSlotUI>().touchSlotType = slot_type;
            prefab.AddComponent<DragSlotUI>().dragSlotType = slot_type;

            ScrollContent_ActorCardSlotUI list = Make<ScrollContent_ActorCardSlotUI>("list");
            list.itemPrefab = prefab;
            return list;
        }

        /// <summary>
        /// A sort dropdown as its prefab holds it: the header button and, in the list panel, a
        /// button for each entry, each with its label.
        /// </summary>
        static DropDownMenuUI MakeDropDown(Transform parent, params string[] texts)
        {
            DropDownMenuUI menu = Make<DropDownMenuUI>("sort", parent);
            Transform list = Make<RectTransform>("list", menu.transform);
            menu.offTextList = new Text[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                menu.offTextList[i] = Make<Text>("label", Make<Button>("button" + i, (0 == i) ? menu.transform : list).transform);
                menu.offTextList[i].text = texts[i];
            }
            return menu;
        }

        static ActorCardSlotUI FindCard(ScrollContent_ActorCardSlotUI list, ulong serial)
        {
            for (int i = 0; i < list.itemCount; i++)
            {
                ActorCardSlotUI card = list.GetInstance(i);
                if (card.slotData.actorData != null && card.slotData.actorData.actorSerialID == serial)
                    return card;
            }
            return null;
        }

        static void Touch(Component slot)
        {
            slot.GetComponent<TouchSlotUI>().OnPointerClick(new PointerEventData(EventSystem.current));
        }

        [Fact]
        public void HeroList_SelectsAHeroAndATouchedCardSelectsAnother()
        {
            GameObject go = new GameObject("actorList");
            go.SetActive(false);
            HeroInfoWindow_ActorList window = go.AddComponent<HeroInfoWindow_ActorList>();
            window.contentActorList = MakeCardList(GameSlotType.ActorCardSlot);
            go.SetActive(true);

            window.PreCache();
            window.Init();

            Assert.Equal(server.seed.heroes.Count, window.contentActorList.itemCount);
            Assert.Contains(ActorDataMgr.Instance.selectedActorData, window.GetActorDataList().actorList);

            Touch(FindCard(window.contentActorList, 1002));
            Assert.Equal(1002UL, ActorDataMgr.Instance.selectedActorData.actorSerialID);

            Object.Destroy(go);
        }

        [Fact]
        public void Growup_FeedsThePickedHeroAndTheAnswerGrowsTheHero()
        {
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);
            ActorDataMgr.Instance.SelectActorData(knight);

            GameObject go = new GameObject("growup");
            go.SetActive(false);
            ActorGrowupWindow window = go.AddComponent<ActorGrowupWindow>();
            window.growupInfo = Make<ActorGrowupWindow_Growup>("info", go.transform);
            window.growupInfo.ingredientSlotArray = new GrowupIngredientSlot[3];
            for (int i = 0; i < 3; i++)
            {
                window.growupInfo.ingredientSlotArray[i] = Make<GrowupIngredientSlot>("slot" + i, go.transform);
                window.growupInfo.ingredientSlotArray[i].actorSlot = Make<ActorSlotUI>("actor" + i, go.transform);
            }
            window.selectList = Make<ActorGrowupWindow_SelectList>("select", go.transform);
            window.selectList.sortDropdownUI = MakeDropDown(go.transform, "Level", "Exp", "Combat", "Get");
            window.selectList.scrollContent = MakeCardList(GameSlotType.ActorCardSlot);

            window.OpenWindow();

            // The selected hero and the locked hero cannot be fed; the archer can.
            Assert.Null(FindCard(window.selectList.scrollContent, 1001));
            Assert.Null(FindCard(window.selectList.scrollContent, 1003));
            Touch(FindCard(window.selectList.scrollContent, 1002));

            GrowupIngredientSlot slot = window.growupInfo.ingredientSlotArray[0];
            Assert.Equal(1002UL, slot.actorData.actorSerialID);
            // 300 combine exp at level 3: 300 * (1 + 2 / 10) = 360 (no element bonus).
            Assert.Equal(360, slot.addExp);

            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            window.growupInfo.OnClickGrowup();
            RunUntil(() => knight.actorExp == 1560);

            Assert.Equal(4, knight.actorLevel);
            Assert.Null(ActorDataMgr.Instance.GetActorData(1002));
            Assert.DoesNotContain(server.seed.heroes, h => h.heroUid == 1002);
            Assert.Equal(gold - 3000, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Empty(ActorDataMgr.Instance.ingredientList);
            Assert.Null(slot.actorData);

            Object.Destroy(go);
        }

        [Fact]
        public void GrowupSort_TheChosenEntryReordersTheList()
        {
            ActorDataMgr.Instance.SelectActorData(ActorDataMgr.Instance.GetActorData(1003));

            GameObject go = new GameObject("growup");
            go.SetActive(false);
            ActorGrowupWindow window = go.AddComponent<ActorGrowupWindow>();
            window.selectList = Make<ActorGrowupWindow_SelectList>("select", go.transform);
            DropDownMenuUI sort = window.selectList.sortDropdownUI = MakeDropDown(go.transform, "Level", "Exp", "Combat", "Get");
            window.selectList.scrollContent = MakeCardList(GameSlotType.ActorCardSlot);

            window.OpenWindow();
            ScrollContent_ActorCardSlotUI list = window.selectList.scrollContent;
            Assert.Equal(1001UL, list.GetInstance(0).slotData.actorData.actorSerialID);

            // The header opens the entries; "Get" (newest first) is picked there and takes the header.
            GameObject entries = sort.offTextList[1].transform.parent.parent.gameObject;
            sort.OnClickBtn(0);
            Assert.True(entries.activeSelf);
            sort.OnClickBtn(3);
            Assert.False(entries.activeSelf);
            Assert.Equal("Get", sort.offTextList[0].text);
            Assert.Equal(1002UL, list.GetInstance(0).slotData.actorData.actorSerialID);
            Assert.Equal(1001UL, list.GetInstance(1).slotData.actorData.actorSerialID);

            Object.Destroy(go);
        }

        [Fact]
        public void Team_HeroDraggedOnATeamSlotIsSavedInTheTeam()
        {
            BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamType.Normal, 2);

            GameObject go = new GameObject("teamSlots");
            go.SetActive(false);
            BattleTeamSlotGroup group = go.AddComponent<BattleTeamSlotGroup>();
            group.teamSlotList = new List<BattleTeamSlot>();
            for (int i = 0; i < 5; i++)
            {
                BattleTeamSlot slot = Make<BattleTeamSlot>("teamSlot" + i);
                slot.slotBackGround = new GameObject("bg" + i);
                slot.actorCardSlot = Make<ActorCardSlotUI>("teamCard" + i);
                slot.actorCardSlot.gameObject.AddComponent<DragSlotUI>().dragSlotType = GameSlotType.ActorCardSlot;
                group.teamSlotList.Add(slot);
            }
            go.SetActive(true);
            group.Init();

            ActorCardSlotUI listCard = Make<ActorCardSlotUI>("listCard");
            listCard.Init(ActorDataMgr.Instance.GetActorData(1001));
            DragSlotUI drag = listCard.gameObject.AddComponent<DragSlotUI>();
            drag.dragSlotType = GameSlotType.TotalList_ActorCardSlot;

            PointerEventData pointer = new PointerEventData(EventSystem.current);
            drag.OnBeginDrag(pointer);
            group.teamSlotList[1].actorCardSlot.GetComponent<DragSlotUI>().OnPointerEnter(pointer);
            drag.OnEndDrag(pointer);

            BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Normal, 2);
            RunUntil(() => team.IsExistMember(1001UL));

            Assert.True(ActorDataMgr.Instance.GetActorData(1001).IsTeamMember(BattleTeamType.Normal, 2));
            Assert.Same(team.GetMember(0), group.teamSlotList[0].actorCardSlot.slotData.actorData);

            Object.Destroy(go);
        }

        [Fact]
        public void TeamWindow_ListsTheHeroesAndShowsThePowerOfTheCurrentTeam()
        {
            BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamType.Normal, 2);
            LobbyBattleTeamWindow window = (LobbyBattleTeamWindow)UIMgr.OpenWindow(WindowType.lobbyBattleTeam);
            EngineLoop.Frame();
            ScrollContent_ActorCardSlotUI list = window.actorListUI.actorScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>();
            Assert.Equal(server.seed.heroes.Count, list.itemCount);

            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Normal, 2, new ulong[] { 1001 });
            BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Normal, 2);
            RunUntil(() => team.IsExistMember(1001UL));
            Assert.NotEqual(0, team.GetCombatPower());
            Assert.Equal(Helper_Account.ConvertGoodsNumber(team.GetCombatPower()), window.teamCombatPower.powerValueText.text);
        }

        /// <summary>
        /// The list is asked again after each write; an empty comment is written as the code sends it.
        /// </summary>
        [Fact]
        public void Assessment_WrittenCommentsShowInTheListAnEmptyOneToo()
        {
            ActorDataMgr.Instance.SelectActorData(ActorDataMgr.Instance.GetActorData(1002));
            Actorassessment window = (Actorassessment)UIMgr.OpenSubWindow(SubWindowType.assessment);
            EngineLoop.Frame();
            string[] texts = { "fast", "strong", "" };
            for (int i = 0; i < texts.Length; i++)
            {
                window.Text_Comment.text = texts[i];
                window.OnClick_WriteAble();
                RunUntil(() => i + 1 == window.contentActorList.itemCount);
            }
            Assert.Equal("strong", window.contentActorList.GetInstance(1).text_Comment.text);
            Assert.Equal("", window.contentActorList.GetInstance(2).text_Comment.text);
        }

        [Fact]
        public void Option_LockAndProfileHeroAreAskedAndAnswered()
        {
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);
            ActorDataMgr.Instance.SelectActorData(knight);

            GameObject go = new GameObject("option");
            go.SetActive(false);
            ActorOptionWindow window = go.AddComponent<ActorOptionWindow>();
            window.actorLock = Make<ActorLock>("lock");
            window.actorLock.btnLcok = Make<Toggle>("lockToggle");
            window.actorProfile = Make<ActorProfileChange>("profile");
            window.actorProfile.btnLcok = Make<Toggle>("profileToggle");

            window.OpenWindow();
            Assert.False(window.actorLock.IsToggleOn());

            window.actorLock.btnLcok.isOn = true;
            window.actorProfile.btnLcok.isOn = true;
            window.OnClick_Comfirm();

            RunUntil(() => knight.IsLockActor && knight.IsTeamLeader);
            Assert.True(server.seed.heroes.Find(h => h.heroUid == 1001).isLock);
            Assert.False(ActorDataMgr.Instance.GetActorData(1002).IsTeamLeader);
            Assert.False(go.activeSelf);
        }

        [Fact]
        public void Promotion_MaxLevelHeroesOfTheGradePromoteTheHeroToItsNextGrade()
        {
            // 348100 is the start exp of level 60, the grade 3 max, in the shipped exp table.
            for (ulong uid = 2001; uid <= 2003; uid++)
                server.seed.heroes.Add(new DefHero { heroUid = uid, heroId = 10021, exp = 348100 });
            NetworkMgr.GetInstance().TryLogin("tester", "secret");
            RunUntil(() => null != ActorDataMgr.Instance.GetActorData(2003));
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);

            ActorDataMgr.Instance.SelectActorData(knight);
            ActorPromotionWindow window = HeroEventTests.OpenPrefab<ActorPromotionWindow>("promotion");
            window.OpenWindow();

            ScrollContent_ActorCardSlotUI list = window.selectList.scrollContent;
            Assert.Equal(3, list.itemCount);
            for (ulong uid = 2001; uid <= 2003; uid++)
                Touch(FindCard(list, uid));
            Assert.Equal(3, ActorDataMgr.Instance.ingredientList.Count);

            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            window.promotionInfo.OnClickPromotion();
            RunUntil(() => 10012 == knight.actorID);

            Assert.Equal(4, knight.actorGrade);
            Assert.Equal(gold - 15000, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Null(ActorDataMgr.Instance.GetActorData(2001));
            Assert.DoesNotContain(server.seed.heroes, h => h.heroUid >= 2001);
            Assert.Equal(10012, server.seed.heroes.Find(h => h.heroUid == 1001).heroId);
            Assert.True(UIMgr.Instance.GetSubWindow(SubWindowType.promote).gameObject.activeSelf);
            Assert.Same(knight, subwindow_promote.info.actorData);
        }

        [Fact]
        public void Transcendence_ACopyOfTheHeroIsUsedUpForTheNextCount()
        {
            server.seed.heroes.Add(new DefHero { heroUid = 2001, heroId = 10031 });
            server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gold).value = 50000;
            NetworkMgr.GetInstance().TryLogin("tester", "secret");
            RunUntil(() => null != ActorDataMgr.Instance.GetActorData(2001));
            ActorData mage = ActorDataMgr.Instance.GetActorData(1003);

            ActorDataMgr.Instance.SelectActorData(mage);
            ActorTranscendenceWindow window = HeroEventTests.OpenPrefab<ActorTranscendenceWindow>("transcendence");
            window.OpenWindow();

            // Only the other mage is a copy of the mage; picked, it leaves the list empty.
            ScrollContent_ActorCardSlotUI list = window.transcendenceSelectList.scrollContent;
            Assert.Equal(1, list.itemCount);
            Touch(FindCard(list, 2001));
            Assert.Equal(2001UL, ActorDataMgr.Instance.ingredientData.actorSerialID);
            Assert.Equal(0, list.itemCount);

            window.OnClickTranscend();
            RunUntil(() => 1 == mage.transCount);

            Assert.Equal(Helper_Actor.GetTransSkillID(mage.actorScript, 1), mage.transSkill);
            Assert.Equal(92, mage.actorMaxLevel);
            Assert.Null(ActorDataMgr.Instance.GetActorData(2001));
            Assert.Equal(20000, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(1, ItemInfoMgr.Instance.GetItemCount(GameDB.TransMaterialID));
            Assert.Equal(1, server.seed.heroes.Find(h => h.heroUid == 1003).transCount);
            Assert.True(UIMgr.Instance.GetSubWindow(SubWindowType.actorTransSkill).gameObject.activeSelf);
        }

        /// <summary>
        /// Nothing in the code opens the upgrade window or fills its input: the test sets the input
        /// as its opener would (the knight's first awake skill 1301, grade 1 to 1303 at grade 2).
        /// </summary>
        [Fact]
        public void AwakeSkillUpgrade_TheSkillOfTheSlotTakesItsNextGradeForTheGoldOfTheSheet()
        {
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);
            ActorDataMgr.Instance.SelectActorData(knight);
            SubWindow_AwakeSkillUpgrade.data.SetData(GameDataSheetManager.GetData<GDS_Skill>(1301), 1, GameDataSheetManager.GetData<GDS_Skill>(1303), 2, 0);
            SubWindow_AwakeSkillUpgrade window = (SubWindow_AwakeSkillUpgrade)UIMgr.OpenSubWindow(SubWindowType.awakeSkillUpgrade);
            EngineLoop.Frame();
            // Fire heroes of base grade 3 upgrade for 10000 gold.
            Assert.Equal(Helper_Account.ConvertGoodsNumber(10000), window.upgradeCost.text);

            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            window.OnClickUpgrade();
            RunUntil(() => 2 == knight.awakeInven.AwakeSKillGrades[0]);

            Assert.Equal(1303, knight.awakeInven.AwakeSKillIds[0]);
            Assert.Equal(1303, knight.awakeInven.awakeSlots[0].skill.ID);
            Assert.Equal(gold - 10000, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(gold - 10000, server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gold).value);
        }

        /// <summary>
        /// Nothing in the code opens the slot extend window (the hero lobby only marks the slots full):
        /// the test opens it as its opener would.
        /// </summary>
        [Fact]
        public void ActorSlotExtend_BuyAtItsPriceAddsFiveHeroSlotsAndClosesTheWindow()
        {
            int max = AccountMgr.Instance.maxActorSlotCount;
            SubWindow_ActorSlotExtend window = (SubWindow_ActorSlotExtend)UIMgr.OpenSubWindow(SubWindowType.actorSlotExtend);
            RunUntil(() => window.isVisible);
            // the price of the shop constants' sheet, in gems
            Assert.Equal("100", window.Text_Price.text);

            int gem = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);
            window.OnClickBuy();
            RunUntil(() => max + 5 == AccountMgr.Instance.maxActorSlotCount);
            RunUntil(() => !window.isVisible);
            Assert.Equal(max + 5, server.seed.account.maxHeroSlot);
            Assert.Equal(gem - 100, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
        }

        [Fact]
        public void AccessoryEnhance_PickedMaterialsFeedTheAccessoryAndTheNextPickIsTaken()
        {
            server.seed.accessories.Add(new DefAccessory { accessoryUid = 703, accessoryId = 4003 });
            server.seed.accessories.Add(new DefAccessory { accessoryUid = 704, accessoryId = 4004 });
            AccessoryDataMgr.Instance.TryAccessoryList();
            RunUntil(() => null != AccessoryDataMgr.Instance.FindAccessory(704));
            AccessoryData ring = AccessoryDataMgr.Instance.FindAccessory(701);
            AccessoryDataMgr.Instance.SelectAccessory(ring);

            ActorAccessoryEnhanceWindow window = HeroEventTests.OpenPrefab<ActorAccessoryEnhanceWindow>("accessoryEnhance");
            for (int i = 0; i < 5; i++)
                window.growupInfo.AccessorySlotUis.Add(Make<AccessorySlotUI>("material" + i, window.transform));
            GameObject card = new GameObject("card");
            card.AddComponent<AccessoryCardSlotUI>();
            card.AddComponent<TouchSlotUI>().touchSlotType = GameSlotType.TotalList_AccCardTotallist;
            window.selectList.scrollContent.itemPrefab = card;
            window.OpenWindow();

            ScrollContent_AccessoryCardSlotUI list = window.selectList.scrollContent;
            System.Func<ulong, AccessoryCardSlotUI> find = uid =>
            {
                for (int i = 0; i < list.itemCount; i++)
                    if (list.GetInstance(i).accessoryData.AccessorySerialID == uid)
                        return list.GetInstance(i);
                return null;
            };
            Assert.Equal(3, list.itemCount);
            Touch(find(702));
            Touch(find(703));
            // Two materials of base exp 50 at 100 gold each.
            Assert.Equal(Helper_Account.ConvertGoodsNumber(200), window.growupInfo.pricelocalizeString.GetComponent<Text>().text);

            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            window.growupInfo.OnClick_Enhance();
            RunUntil(() => 2 == ring.enchantLevel);

            Assert.Equal(100, ring.accExp);
            Assert.Null(AccessoryDataMgr.Instance.FindAccessory(702));
            Assert.DoesNotContain(server.seed.accessories, a => a.accessoryUid == 703);
            Assert.Equal(2, server.seed.accessories.Find(a => a.accessoryUid == 701).level);
            Assert.Equal(gold - 200, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Null(window.growupInfo.AccessorySlotUis[0].accessoryData);

            // The panel starts over for the next enhance: a touched material is picked once.
            Assert.Equal(1, list.itemCount);
            Touch(find(704));
            Assert.Same(AccessoryDataMgr.Instance.FindAccessory(704), window.growupInfo.AccessorySlotUis[0].accessoryData);
        }

        /// <summary>
        /// The list holds the heroes its class/element filter shows and its ignore flags keep, in
        /// the order of its align type.
        /// </summary>
        [Fact]
        public void ActorDataList_FiltersAndSorts()
        {
            ActorDataList list = new ActorDataList();
            list.Init(ActorDataAlignType.Level);
            list.BeginProcess();
            Assert.Equal(new ulong[] { 1001, 1002, 1003 }, list.actorList.ConvertAll(a => a.actorSerialID));

            list.curAlignType = ActorDataAlignType.Grade;
            Assert.Equal(1003UL, list.GetActorData(0).actorSerialID);

            ActorDataFilter filter = new ActorDataFilter();
            filter.HideActor(GDE_ActorElement.Fire);
            list.curActorDataFilter = filter;
            Assert.Equal(new ulong[] { 1003, 1002 }, list.actorList.ConvertAll(a => a.actorSerialID));

            BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamType.Normal, 3);
            BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Normal, 3).SetTeamMember(0, ActorDataMgr.Instance.GetActorData(1003));
            ActorDataList notInTeam = new ActorDataList();
            notInTeam.Init(ActorDataAlignType.Level, ActorIgnoreFilter.CurrentTeam);
            notInTeam.BeginProcess();
            Assert.Equal(new ulong[] { 1001, 1002 }, notInTeam.actorList.ConvertAll(a => a.actorSerialID));

            list.EndProcess();
            notInTeam.EndProcess();
        }

        /// <summary>
        /// Exp sets the level by the exp table (level starts 0/100/400/900/1600) and the level stays
        /// below the hero's max level.
        /// </summary>
        [Fact]
        public void ActorData_ExpGivesTheLevelOfTheExpTable()
        {
            ActorData archer = ActorDataMgr.Instance.GetActorData(1002);
            archer.ChangeExp(1600);
            Assert.Equal(5, archer.actorLevel);
            Assert.Equal(3, archer.beforeLevel);
            Assert.Equal(1600, archer.actorMinExp);

            archer.ChangeExp(399);
            Assert.Equal(2, archer.actorLevel);
            Assert.Equal(100, archer.actorMinExp);
            Assert.Equal(400, archer.actorMaxExp);
        }

        /// <summary>
        /// The dictionary from its lobby menu: the hero tab lists the first collection group of the
        /// sheet (knight, archer, mage); a touched card shows its hero in place of the lists, next
        /// steps to the following entry and Back brings the lists again.
        /// </summary>
        [Fact]
        public void Dictionary_ListsTheCollectionAndATouchedCardShowsItsHero()
        {
            DictionaryWindow window = (DictionaryWindow)UIMgr.Instance.GetMainWindow(WindowType.dictionary);
            // as the window's prefab holds them: the lists under one group, the tabs and the card
            Transform lists = Make<RectTransform>("lists", window.transform);
            window.actorListUI.transform.SetParent(lists, false);
            window.actorInfoUI.actorListObj = lists.gameObject;
            window.toggleGroup.toggleList = new List<ToggleUI>();
            window.actorListUI.toggleGroup.toggleList = new List<ToggleUI>();
            for (int i = 0; i < 3; i++)
            {
                foreach (ToggleGroupUI tabs in new[] { window.toggleGroup, window.actorListUI.toggleGroup })
                {
                    ToggleUI tab = Make<ToggleUI>("tab" + i);
                    tab.toggle = tab.gameObject.AddComponent<Toggle>();
                    tabs.toggleList.Add(tab);
                }
            }
            window.actorListUI.scrollContent.itemPrefab.AddComponent<ActorCardSlotUI>();
            window.actorListUI.scrollContent.itemPrefab.AddComponent<TouchSlotUI>().touchSlotType = GameSlotType.ActorCardSlot;
            LobbyMenuObject menu = Make<LobbyMenuObject>("dictionaryMenu");
            menu.openWindowType = WindowType.dictionary;

            menu.OnClickMenu();
            ScrollContent_ActorCardSlotUI cards = window.actorListUI.scrollContent;
            Assert.Equal(3, cards.itemCount);
            Assert.Equal(10011, cards.GetInstance(0).slotData.actorScript.ID);

            Touch(cards.GetInstance(1));
            Assert.False(lists.gameObject.activeSelf);
            Assert.True(window.actorInfoUI.gameObject.activeSelf);
            Assert.Equal(LocalizeMgr.GetLocalizeString(GameDataSheetManager.GetData<GDS_Actor>(10021).InName), window.actorInfoUI.actorName.text);

            window.actorInfoUI.OnClickNext();
            Assert.Equal(LocalizeMgr.GetLocalizeString(GameDataSheetManager.GetData<GDS_Actor>(10031).InName), window.actorInfoUI.actorName.text);

            GameMgr.OnEscapeFunc();
            Assert.False(window.actorInfoUI.gameObject.activeSelf);
            Assert.True(lists.gameObject.activeSelf);
        }
    }
}
