using System.Collections.Generic;
using System.Linq;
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
        /// <summary>
        /// The hero window as the lobby's hero icon opens it, with the hero _hero_uid (if any) touched in its list.
        /// </summary>
        internal static HeroInfoWindow OpenHeroWindow(ulong _hero_uid = 0)
        {
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Hero");
            HeroInfoWindow window = (HeroInfoWindow)UIMgr.Instance.GetMainWindow(WindowType.actorInfo);
            if (0 != _hero_uid)
                Touch(window.actorListUI.contentActorList, _hero_uid);
            return window;
        }

        /// <summary>
        /// Heroes of the seed added to the account (a new login brings them).
        /// </summary>
        void AddHeroes(params DefHero[] heroes)
        {
            server.seed.heroes.AddRange(heroes);
            NetworkMgr.GetInstance().TryLogin("tester", "secret");
            RunUntil(() => null != ActorDataMgr.Instance.GetActorData(heroes[heroes.Length - 1].heroUid));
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

        internal static void Touch(ScrollContent_ActorCardSlotUI list, params ulong[] serials)
        {
            foreach (ulong serial in serials)
                Touch(FindCard(list, serial).gameObject);
        }

        [Fact]
        public void HeroWindow_ListsTheHeroesAndATouchedCardShowsItsHero()
        {
            HeroInfoWindow window = OpenHeroWindow();
            ScrollContent_ActorCardSlotUI list = window.actorListUI.contentActorList;
            Assert.Equal(server.seed.heroes.Count, list.itemCount);

            Touch(list, 1002);
            ActorData archer = ActorDataMgr.Instance.GetActorData(1002);
            Assert.Same(archer, ActorDataMgr.Instance.selectedActorData);
            Assert.Equal(Helper_Account.ConvertGoodsNumber(archer.combatPower), window.heroInfoUI.combatPowerText.text);
        }

        /// <summary>
        /// The list's align panel orders the heroes by level, highest first, and its class buttons
        /// show only the heroes of the picked classes; a class touched again shows all once more.
        /// </summary>
        [Fact]
        public void HeroList_AlignPanelSortsByLevelAndFiltersByClass()
        {
            AddHeroes(new DefHero { heroUid = 2001, heroId = 10021, exp = 348100 });
            HeroInfoWindow window = OpenHeroWindow();
            ScrollContent_ActorCardSlotUI list = window.actorListUI.contentActorList;
            ulong[] Listed() => Enumerable.Range(0, list.itemCount).Select(list.GetInstance).Where(card => card.slotData.actorData != null)
                .Select(card => card.slotData.actorData.actorSerialID).ToArray();
            Touch(window, "ActorList/Align/Open");

            Touch(window, "ActorList/Align/Panel/Level");
            Assert.Equal(new ulong[] { 2001, 1001, 1002, 1003 }, Listed());
            Touch(window, "ActorList/Align/Panel/Classes/Range");
            Assert.Equal(new ulong[] { 2001, 1002 }, Listed());
            Touch(window, "ActorList/Align/Panel/Classes/Range");
            Assert.Equal(4, Listed().Length);
        }

        [Fact]
        public void Growup_TwoFedHeroesLevelTheHeroUp()
        {
            AddHeroes(new DefHero { heroUid = 2001, heroId = 10021 });
            HeroInfoWindow window = OpenHeroWindow();
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);
            Touch(window.actorListUI.contentActorList, 1001);
            Touch(window, "Info/Growup");

            // the selected hero and the locked one are not offered
            ScrollContent_ActorCardSlotUI list = window.growupWindow.selectList.scrollContent;
            Assert.Null(FindCard(list, 1001));
            Assert.Null(FindCard(list, 1003));
            // the awake bar shows awake level 0, not the top level's mark
            ExpBarUI awake = window.growupWindow.growupInfo.awakeLevelBar;
            Assert.Equal(new[] { "0", "0%" }, new[] { awake.curLevelText.text, awake.curExpPercent.text });
            Touch(list, 1002, 2001);
            // 300 combine exp at level 3 is 360, at level 1 300
            Assert.Equal(360, window.growupWindow.growupInfo.ingredientSlotArray[0].addExp);

            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            string[] before = { knight.actorLevel.ToString(), knight.combatPower.ToString() };
            Touch(window, "Growup/Info/Feed");
            RunUntil(() => 1860 == knight.actorExp);

            Assert.Equal(5, knight.actorLevel);
            Assert.Null(ActorDataMgr.Instance.GetActorData(1002));
            Assert.DoesNotContain(server.seed.heroes, h => h.heroUid == 2001);
            Assert.Equal(gold - 6000, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Null(window.growupWindow.growupInfo.ingredientSlotArray[0].actorData);
            // the level gained shows in the level-up window, which its Close closes
            SubWindow_ActorLevelup levelup = (SubWindow_ActorLevelup)UIMgr.Instance.GetSubWindow(SubWindowType.actorLevelUP);
            RunUntil(() => "5" == levelup.dataUpUI.nextLevelText.key);
            // and beside it the level and power from before the feed
            Assert.Equal(before, new[] { levelup.dataUpUI.curLevelText.key, levelup.dataUpUI.curCombatText.key });
            Touch(levelup, "Close");
            Assert.False(levelup.isVisible);
        }

        [Fact]
        public void GrowupSort_TheChosenEntryReordersTheList()
        {
            HeroInfoWindow window = OpenHeroWindow();
            Touch(window.actorListUI.contentActorList, 1003);
            Touch(window, "Info/Growup");
            ScrollContent_ActorCardSlotUI list = window.growupWindow.selectList.scrollContent;
            Assert.Equal(1001UL, list.GetInstance(0).slotData.actorData.actorSerialID);

            // the header opens the entries; "Get" (newest first) is picked there and takes the header
            Touch(window, "Growup/Select/Sort/Header");
            Assert.True(window.growupWindow.transform.Find("Select/Sort/List").gameObject.activeSelf);
            Touch(window, "Growup/Select/Sort/List/3");
            Assert.False(window.growupWindow.transform.Find("Select/Sort/List").gameObject.activeSelf);
            Assert.Equal("Get", window.growupWindow.selectList.sortDropdownUI.offTextList[0].text);
            Assert.Equal(1002UL, list.GetInstance(0).slotData.actorData.actorSerialID);
        }

        /// <summary>
        /// A copy of the hero fed to it awakens it (its awake prob 200 gives the 100 points of a level);
        /// the awake slot it opens takes one of its awake skills.
        /// </summary>
        [Fact]
        public void Awakening_AFedCopyAwakensTheHeroAndItsOpenedSlotTakesAnAwakeSkill()
        {
            AddHeroes(new DefHero { heroUid = 2001, heroId = 10011 });
            HeroInfoWindow window = OpenHeroWindow();
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);
            Touch(window.actorListUI.contentActorList, 1001);
            Touch(window, "Info/Growup");
            Touch(window.growupWindow.selectList.scrollContent, 2001);
            Touch(window, "Growup/Info/Feed");
            RunUntil(() => 1 == knight.awakenLevel);
            Assert.Equal(1, server.seed.heroes.Find(h => h.heroUid == 1001).awakeLevel);
            SubWindow_ActorAwake awakened = (SubWindow_ActorAwake)UIMgr.Instance.GetSubWindow(SubWindowType.actorAwake);
            Assert.True(awakened.isVisible);
            Touch(awakened, "Close");
            Touch(window, "Growup/Close");

            Touch(window, "View/AwakeSkills/0");
            SubWindow_AwakeInfo info = (SubWindow_AwakeInfo)UIMgr.Instance.GetSubWindow(SubWindowType.awakeInfo);
            Assert.True(info.isVisible);
            Touch(info, "Group/Skills/0");
            int skill = info.awakeInfoArray[0].awakeSkillArray[0].skillID;
            Touch(info, "Group/Select");
            RunUntil(() => skill == knight.awakeInven.AwakeSKillIds[0]);
            Assert.NotEqual(0, skill);
            // the hero's power shown takes the skill's
            Assert.Equal(Helper_Account.ConvertGoodsNumber(knight.combatPower), window.heroInfoUI.combatPowerText.text);
        }

        /// <summary>
        /// A hero awakened to 3 takes an awake skill in its first two slots, each slot its own pick (Select
        /// on the second before a pick sends nothing); its third slot offers no skill and no Select. A new
        /// start of the game logs in to the skills the account kept.
        /// </summary>
        [Fact]
        public void AwakeSkills_TwoSlotsTakeTheirOwnPicksWhichTheNextLoginBrings()
        {
            server.seed.heroes.Find(h => h.heroUid == 1001).awakeLevel = 3;
            NetworkMgr.GetInstance().TryLogin("tester", "secret");
            RunUntil(() => 3 == ActorDataMgr.Instance.GetActorData(1001).awakenLevel);
            HeroInfoWindow window = OpenHeroWindow();
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);
            Touch(window.actorListUI.contentActorList, 1001);

            Touch(window, "View/AwakeSkills/0");
            SubWindow_AwakeInfo info = (SubWindow_AwakeInfo)UIMgr.Instance.GetSubWindow(SubWindowType.awakeInfo);
            AwakeInfoGroup group = info.awakeInfoArray[0];
            Touch(info, "Group/Skills/0");
            Touch(info, "Group/Select");
            RunUntil(() => 1301 == knight.awakeInven.AwakeSKillIds[0]);

            Touch(window, "View/AwakeSkills/1");
            Assert.True(group.skillSelectButton.activeSelf);
            Touch(info, "Group/Select");
            Assert.False(NetworkMgr.GetInstance().isRequestingStatus());
            Touch(info, "Group/Skills/1");
            Touch(info, "Group/Select");
            RunUntil(() => 1302 == knight.awakeInven.AwakeSKillIds[1]);

            Touch(window, "View/AwakeSkills/2");
            Assert.False(group.awakeSkillArray[0].gameObject.activeSelf);
            Assert.False(group.skillSelectButton.activeSelf);

            LoginAgain();
            Assert.Equal(new[] { 1301, 1302, 0, 0, 0 }, ActorDataMgr.Instance.GetActorData(1001).awakeInven.AwakeSKillIds);
        }

        [Fact]
        public void Promotion_MaxLevelHeroesOfTheGradePromoteTheHeroToItsNextGrade()
        {
            // 348100 is the start exp of level 60, the grade 3 max, in the shipped exp table.
            AddHeroes(new DefHero { heroUid = 2001, heroId = 10021, exp = 348100 }, new DefHero { heroUid = 2002, heroId = 10021, exp = 348100 },
                new DefHero { heroUid = 2003, heroId = 10021, exp = 348100 }, new DefHero { heroUid = 2005, heroId = 10021, exp = 348100 },
                new DefHero { heroUid = 2004, heroId = 10011, exp = 348100 });
            // 2001 and 2002 touched into the team arena team in its prepare window, 2005 dragged into
            // the first battle team in the team window
            MainWindow arena = ModeTests.OpenArena("TeamArena", WindowType.teamArena, BattleTeamType.TeamArena);
            Touch(arena, "Battle");
            MainWindow prepare = UIMgr.Instance.GetMainWindow(WindowType.teamArenaPrepare);
            RunUntil(() => prepare.isVisible);
            Touch(prepare.transform.Find("Heroes/Content").GetComponent<ScrollContent_ActorCardSlotUI>(), 2001, 2002);
            Touch(prepare, "Close");
            Touch(arena, "Close");
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Team");
            LobbyBattleTeamWindow teams = (LobbyBattleTeamWindow)UIMgr.Instance.GetMainWindow(WindowType.lobbyBattleTeam);
            EngineLoop.Frame();
            Touch(teams, "Teams/1");
            BattleTests.Drag(FindCard(teams.actorListUI.actorScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>(), 2005).gameObject, teams.transform.Find("Slots/0/Card").gameObject);
            RunUntil(() => ActorDataMgr.Instance.GetActorData(2005).isTeamMember);
            Touch(teams, "Close");
            HeroInfoWindow window = OpenHeroWindow();
            ActorData knight = ActorDataMgr.Instance.GetActorData(2004);
            Touch(window.actorListUI.contentActorList, 2004);
            Assert.True(window.heroInfoUI.promoteButton.gameObject.activeSelf);
            Touch(window, "Info/Promote");
            // Back leaves the panel, not the hero window
            GameMgr.OnEscapeFunc();
            Assert.True(window.isVisible);
            Assert.True(window.actorListUI.gameObject.activeSelf);
            Touch(window, "Info/Promote");

            ScrollContent_ActorCardSlotUI list = window.promotionWindow.selectList.scrollContent;
            // the hero promoted shows its select mark and is no material; the battle team member is
            // refused with its message; the team arena members are taken
            Assert.True(FindCard(list, 2004).selectImage.activeSelf);
            Touch(list, 2004, 2005);
            Assert.Empty(ActorDataMgr.Instance.ingredientList);
            Assert.Equal(LocalizeMgr.GetLocalizeString("msgbox_301"), MessageBox.Instance.messageDefault.descText.text);
            Touch(MessageBox.Instance, "Default/TypeOk/Ok");
            Touch(list, 2001, 2002, 2003);
            Assert.True(FindCard(list, 2001).checkImage.activeSelf);
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            Touch(window, "Promotion/Info/Promote");
            RunUntil(() => 10012 == knight.actorID);

            Assert.Equal(4, knight.actorGrade);
            Assert.True(gold > CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Null(ActorDataMgr.Instance.GetActorData(2001));
            Assert.False(BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.TeamArena, 0).IsExistMember(2001UL));
            Assert.Equal(10012, server.seed.heroes.Find(h => h.heroUid == 2004).heroId);
            // the result window shows the hero's four stars; its Close closes it
            subwindow_promote result = (subwindow_promote)UIMgr.Instance.GetSubWindow(SubWindowType.promote);
            Assert.True(result.isVisible);
            Assert.True(result.dataUpUI.gradeUI.stars[3].gameObject.activeSelf);
            Assert.False(result.dataUpUI.gradeUI.stars[4].gameObject.activeSelf);
            Touch(result, "Close");
            Assert.False(result.isVisible);
            // the panel's Close brings back the hero list
            Touch(window, "Promotion/Close");
            Assert.True(window.actorListUI.gameObject.activeSelf);
        }

        /// <summary>
        /// A grade 6 mage at its max level (792100 starts level 90), awakened to 5 with its leader skill, transcends with a copy.
        /// </summary>
        [Fact]
        public void Transcendence_OfAnAwakenedGradeSixHeroUsesUpACopy()
        {
            server.seed.currencies.Find(c => c.type == (int)GDE_PriceType.Gold).value = 50000;
            AddHeroes(new DefHero { heroUid = 2001, heroId = 10031 }, new DefHero { heroUid = 2002, heroId = 10033, exp = 792100, awakeLevel = 5, leaderSkill = 1202 });
            HeroInfoWindow window = OpenHeroWindow();
            ActorData mage = ActorDataMgr.Instance.GetActorData(2002);
            Touch(window.actorListUI.contentActorList, 2002);
            Assert.True(window.heroInfoUI.transcendButton.gameObject.activeSelf);
            Touch(window, "Info/Transcend");

            Touch(window.transcendenceWindow.transcendenceSelectList.scrollContent, 2001);
            Touch(window, "Transcendence/Transcend");
            RunUntil(() => 1 == mage.transCount);

            Assert.Equal(Helper_Actor.GetTransSkillID(mage.actorScript, 1), mage.transSkill);
            Assert.Null(ActorDataMgr.Instance.GetActorData(2001));
            Assert.Equal(1, server.seed.heroes.Find(h => h.heroUid == 2002).transCount);
            // the new skill's window tells of it by its name; its Close closes the transcendence panel too
            SubWindow_ActorTransSkill skill = (SubWindow_ActorTransSkill)UIMgr.Instance.GetSubWindow(SubWindowType.actorTransSkill);
            Assert.Equal("ui_trans_success_skill_desc", skill.descText.key);
            Assert.Equal("Transcendence I is learned!", skill.descText.localizeTarget.text);
            Touch(skill, "Close");
            Assert.False(window.transcendenceWindow.gameObject.activeSelf);
        }

        [Fact]
        public void Option_LockAndProfileHeroAreAskedAndAnswered()
        {
            HeroInfoWindow window = OpenHeroWindow();
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);
            Touch(window.actorListUI.contentActorList, 1001);
            Touch(window, "Info/Option");
            Assert.False(window.optionWinodw.actorLock.IsToggleOn());

            window.optionWinodw.actorLock.btnLcok.isOn = true;
            window.optionWinodw.actorProfile.btnLcok.isOn = true;
            Touch(window, "Option/Confirm");

            RunUntil(() => knight.IsLockActor && knight.IsTeamLeader);
            Assert.True(server.seed.heroes.Find(h => h.heroUid == 1001).isLock);
            Assert.False(ActorDataMgr.Instance.GetActorData(1002).IsTeamLeader);
            Assert.False(window.optionWinodw.gameObject.activeSelf);
            // the leader's name shows with the team marks, the leader's lit
            Assert.True(window.viewUI.teamNameType.gameObject.activeSelf);
            Assert.True(window.viewUI.teamNameType.teamGroupUI.Grouplist[0].activeSelf);
        }

        [Fact]
        public void Sell_TwoPickedHeroesAreSoldForTheirPrice()
        {
            AddHeroes(new DefHero { heroUid = 2001, heroId = 10021 });
            HeroInfoWindow window = OpenHeroWindow();
            Touch(window, "ActorList/Sell/Open");
            Touch(window.actorListUI.contentActorList, 1002, 2001);
            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold), price = 2 * ActorDataMgr.Instance.GetActorData(1002).actorScript.SellPrice;

            Touch(window, "ActorList/Sell/Panel/Sell");
            SubWindow_SellList sell = (SubWindow_SellList)UIMgr.Instance.GetSubWindow(SubWindowType.sellList);
            Touch(sell, "Sell");
            RunUntil(() => null == ActorDataMgr.Instance.GetActorData(2001));

            Assert.Null(ActorDataMgr.Instance.GetActorData(1002));
            Assert.Equal(gold + price, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            Assert.Equal(server.seed.heroes.Count, window.actorListUI.contentActorList.itemCount);
        }

        [Fact]
        public void ActorSlotExtend_BuyAtItsPriceAddsFiveHeroSlots()
        {
            HeroInfoWindow window = OpenHeroWindow();
            int max = AccountMgr.Instance.maxActorSlotCount;
            Touch(window, "ActorList/SlotExtend");
            SubWindow_ActorSlotExtend extend = (SubWindow_ActorSlotExtend)UIMgr.Instance.GetSubWindow(SubWindowType.actorSlotExtend);
            RunUntil(() => extend.isVisible);
            // the price of the shop constants' sheet, in gems
            Assert.Equal("100", extend.Text_Price.text);

            int gem = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);
            Touch(extend, "Buy");
            RunUntil(() => max + 5 == AccountMgr.Instance.maxActorSlotCount);
            RunUntil(() => !extend.isVisible);
            Assert.Equal(max + 5, server.seed.account.maxHeroSlot);
            Assert.Equal(gem - 100, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem));
        }

        /// <summary>
        /// The list is asked again after each write; an empty comment is written as the code sends it.
        /// The comments are the selected hero's, and carry the visibility switched on (sent only with a hero).
        /// </summary>
        [Fact]
        public void Assessment_WrittenCommentsShowInTheListAnEmptyOneToo()
        {
            HeroInfoWindow window = OpenHeroWindow();
            Touch(window.actorListUI.contentActorList, 1002);
            Touch(window, "Info/Assessment");
            Actorassessment comments = (Actorassessment)UIMgr.Instance.GetSubWindow(SubWindowType.assessment);
            Touch(comments, "Visible");
            string[] texts = { "fast", "strong", "" };
            for (int i = 0; i < texts.Length; i++)
            {
                comments.Text_Comment.text = texts[i];
                Touch(comments, "Write");
                RunUntil(() => i + 1 == comments.contentActorList.itemCount);
            }
            Assert.Equal("strong", comments.contentActorList.GetInstance(1).text_Comment.text);
            Assert.Equal("", comments.contentActorList.GetInstance(2).text_Comment.text);
            Assert.Equal(ActorDataMgr.Instance.GetActorData(1002).actorID, server.seed.comments.Find(c => "fast" == c.comments).bundleId);
            Assert.True(server.seed.comments.Find(c => "fast" == c.comments).visibility);
        }

        /// <summary>
        /// The third team tab of the team window takes the knight's card dragged from the list onto
        /// its second slot: the team is saved and its power shows.
        /// </summary>
        [Fact]
        public void TeamWindow_AHeroDraggedOnATeamSlotFormsTheTeamWhosePowerShows()
        {
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Team");
            LobbyBattleTeamWindow window = (LobbyBattleTeamWindow)UIMgr.Instance.GetMainWindow(WindowType.lobbyBattleTeam);
            EngineLoop.Frame();
            Touch(window, "Teams/3");
            ScrollContent_ActorCardSlotUI list = window.actorListUI.actorScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>();
            Assert.Equal(server.seed.heroes.Count, list.itemCount);

            // the position bonus of the empty team shows nothing; a bonus row for one melee hero (the sheet's are of full teams)
            Dictionary<int, GDS_PositionBonus> bonuses = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_PositionBonusMgr>().DataList;
            bonuses[99001] = new GDS_PositionBonus { ID = 99001, MeleeCount = 1 };
            GameObject bonus = window.positionBonus.attackText.transform.parent.gameObject;
            Assert.False(bonus.activeSelf);

            DragSlotUI card = FindCard(list, 1001).GetComponent<DragSlotUI>();
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            card.OnBeginDrag(pointer);
            window.transform.Find("Slots/1/Card").GetComponent<DragSlotUI>().OnPointerEnter(pointer);
            card.OnEndDrag(pointer);
            BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Normal, 2);
            RunUntil(() => team.IsExistMember(1001UL));

            Assert.NotEqual(0, team.GetCombatPower());
            Assert.Equal(Helper_Account.ConvertGoodsNumber(team.GetCombatPower()), window.teamCombatPower.powerValueText.text);
            Assert.Same(team.GetMember(0), window.transform.Find("Slots/0/Card").GetComponent<ActorCardSlotUI>().slotData.actorData);
            // one melee hero: the bonus row of that make-up
            Assert.True(bonus.activeSelf);
            bonuses.Remove(99001);

            // the account keeps the team: a new start of the game logs in to it
            LoginAgain();
            Assert.True(BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Normal, 2).IsExistMember(1001UL));
        }

        /// <summary>
        /// The first team holds a mage with a leader skill: the team window shows its skill in the
        /// ranged leader slot as it opens, the melee slot stays empty.
        /// </summary>
        [Fact]
        public void TeamWindow_ShowsTheLeaderSkillOfItsTeam()
        {
            AddHeroes(new DefHero { heroUid = 2002, heroId = 10033, exp = 792100, awakeLevel = 5, leaderSkill = 1202 });
            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Normal, 0, new ulong[] { 2002 });
            RunUntil(() => BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Normal, 0).IsExistMember(2002UL));
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Team");
            LobbyBattleTeamWindow window = (LobbyBattleTeamWindow)UIMgr.Instance.GetMainWindow(WindowType.lobbyBattleTeam);
            EngineLoop.Frame();

            Text skillType = window.transform.Find("LeaderSkill/Range/Type").GetComponent<Text>();
            Assert.True(skillType.gameObject.activeSelf);
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_passive"), skillType.text);
            Assert.False(window.transform.Find("LeaderSkill/Melee/Type").gameObject.activeSelf);
            // the empty second team shows none
            Touch(window, "Teams/2");
            Assert.False(skillType.gameObject.activeSelf);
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
        /// The hero window's accessory tab lists the held accessories by set; an accessory is picked
        /// in its set (in the given hero window, else in one opened from the lobby).
        /// </summary>
        static HeroInfoWindow PickAccessory(AccessoryData accessory, HeroInfoWindow window = null)
        {
            window = window ?? OpenHeroWindow();
            Touch(window, "Inventory/Tabs/Accessory");
            Touch(window, "Inventory/Accessory/Open");
            ScrollContent_AccessoryCardSlotUI sets = window.transform.Find("Inventory/Accessory/Panel/Inven/All/Content").GetComponent<ScrollContent_AccessoryCardSlotUI>();
            Touch(Enumerable.Range(0, sets.itemCount).Select(sets.GetInstance).First(card => card.accessorySetScript.ID == accessory.AccessoryScript.AccSet).gameObject);
            ScrollContent_AccessorySlotUI items = window.transform.Find("Inventory/Accessory/Panel/Inven/Set/List/Content").GetComponent<ScrollContent_AccessorySlotUI>();
            Touch(Enumerable.Range(0, items.itemCount).Select(items.GetInstance).First(slot => slot.accessoryData == accessory).gameObject);
            return window;
        }

        static void TouchAccessory(ScrollContent_AccessoryCardSlotUI list, ulong uid)
        {
            Touch(Enumerable.Range(0, list.itemCount).Select(list.GetInstance).First(card => card.accessoryData.AccessorySerialID == uid).gameObject);
        }

        void AddAccessory(ulong uid, int id)
        {
            server.seed.accessories.Add(new DefAccessory { accessoryUid = uid, accessoryId = id });
            AccessoryDataMgr.Instance.TryAccessoryList();
            RunUntil(() => null != AccessoryDataMgr.Instance.FindAccessory(uid));
        }

        /// <summary>
        /// The ring picked in the accessory inventory goes to the enhance panel, which two touched
        /// materials feed for their gold.
        /// </summary>
        [Fact]
        public void Accessory_InventoryRingIsEnhancedByTwoPickedMaterials()
        {
            AddAccessory(703, 4003);
            AccessoryData ring = AccessoryDataMgr.Instance.FindAccessory(701);
            HeroInfoWindow window = PickAccessory(ring);
            // the picked ring's info pop-up shows its name, its main ability and its one sub ability at their
            // rows' base (Magic 20, Dodge 2) at level 0; the other sub rows show their lock
            SubWindow_HasAccessoryInfo info = (SubWindow_HasAccessoryInfo)UIMgr.Instance.GetSubWindow(SubWindowType.actorHasAccessoryInfo);
            Assert.True(info.isVisible);
            Assert.Equal(LocalizeMgr.GetLocalizeString(ring.AccessoryScript.InName, ring.enchantLevel.ToString()), Shown(info, "Accessory/Name"));
            Assert.Equal(new[] { "Magic", "20", "Dodge", "2" },
                new[] { "Ability/Name", "Ability/Value", "Sub1/Name", "Sub1/Open/Value" }.Select(path => Shown(info, "Accessory/" + path)));
            Assert.True(info.transform.Find("Accessory/Sub2/Lock").gameObject.activeSelf);
            Assert.False(info.transform.Find("Accessory/Sub2/Name").gameObject.activeSelf);
            Touch(window, "Inventory/Accessory/Enhance");
            // the pop-up closes as the enhance panel opens
            Assert.False(info.isVisible);
            // the exp bar shows the ring's level 0 and exp, not the top level's mark
            ExpBarUI bar = window.accessoryEnhanceWindow.growupInfo.nextExpBar;
            Assert.Equal(new[] { "0", "0/100", "0%" }, new[] { bar.curLevelText.text, bar.curExpText.text, bar.curExpPercent.text });
            TouchAccessory(window.accessoryEnhanceWindow.selectList.scrollContent, 702);
            TouchAccessory(window.accessoryEnhanceWindow.selectList.scrollContent, 703);
            // two materials of base exp 50 at 100 gold each
            Assert.Equal(Helper_Account.ConvertGoodsNumber(200), window.accessoryEnhanceWindow.growupInfo.pricelocalizeString.GetComponent<Text>().text);
            Assert.Equal("+ 100", bar.nextExpText.text);

            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            Touch(window, "AccessoryEnhance/Info/Enhance");
            RunUntil(() => 2 == ring.enchantLevel);
            Assert.Null(AccessoryDataMgr.Instance.FindAccessory(702));
            Assert.Equal(2, server.seed.accessories.Find(a => a.accessoryUid == 701).level);
            Assert.Equal(gold - 200, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
            // the bar starts from level 2; the used materials' slots are empty, their names too
            Assert.Equal(new[] { "2", "+ 0" }, new[] { bar.curLevelText.text, bar.nextExpText.text });
            Assert.Equal("", window.accessoryEnhanceWindow.growupInfo.AccessorySlotUis[0].nameText.localizeTarget.text);
        }

        /// <summary>
        /// The owned accessory pop-up, left open over a tab change, shows the accessory picked next.
        /// </summary>
        [Fact]
        public void Accessory_InfoPopUpShowsTheNextPickAfterATabChange()
        {
            HeroInfoWindow window = PickAccessory(AccessoryDataMgr.Instance.FindAccessory(701));
            Touch(window, "Inventory/Tabs/Rune");
            AccessoryData other = AccessoryDataMgr.Instance.FindAccessory(702);
            PickAccessory(other, window);
            SubWindow_HasAccessoryInfo info = (SubWindow_HasAccessoryInfo)UIMgr.Instance.GetSubWindow(SubWindowType.actorHasAccessoryInfo);
            Assert.True(info.isVisible);
            Assert.Equal(LocalizeMgr.GetLocalizeString(other.AccessoryScript.InName, other.enchantLevel.ToString()), Shown(info, "Accessory/Name"));
        }

        /// <summary>
        /// The ring's promote button opens the promotion panel, whose material list offers its copy;
        /// promoted with it, the ring takes its next grade for the sheet's price.
        /// </summary>
        [Fact]
        public void Accessory_RingPromotedWithACopyTakesItsNextGrade()
        {
            AddAccessory(703, 4001);
            AccessoryData ring = AccessoryDataMgr.Instance.FindAccessory(701);
            int next = ring.AccessoryScript.NextGradeAcc, price = ring.AccessoryScript.AccPromotePrice;
            HeroInfoWindow window = PickAccessory(ring);
            Touch(window, "Inventory/Accessory/Promote");
            // the pop-up closes as the promotion panel opens
            Assert.False(UIMgr.Instance.GetSubWindow(SubWindowType.actorHasAccessoryInfo).isVisible);
            TouchAccessory(window.accessoryPromotionWindow.selectList.scrollContent, 703);

            int gold = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
            Touch(window, "AccessoryPromotion/Info/Promote");
            // the screen is blinded from the touch until the answer
            Assert.True(window.accessoryPromotionWindow.growupInfo.GobliendImage.activeSelf);
            RunUntil(() => next == ring.AccessoryScript.ID);
            Assert.False(window.accessoryPromotionWindow.growupInfo.GobliendImage.activeSelf);
            // the promotion animation's end shows the promoted ring's own next price
            Assert.Equal(Helper_Account.ConvertGoodsNumber(ring.AccessoryScript.AccPromotePrice), window.accessoryPromotionWindow.growupInfo.GoldLocalizeString.GetComponent<Text>().text);
            Assert.Null(AccessoryDataMgr.Instance.FindAccessory(703));
            Assert.Equal(next, server.seed.accessories.Find(a => a.accessoryUid == 701).accessoryId);
            Assert.Equal(gold - price, CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold));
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
        /// The dictionary lists the first collection group of the sheet (knight, archer, mage); a
        /// touched card shows its hero in place of the lists, next steps to the following entry and
        /// Back brings the lists again; the rune and accessory tabs list the sets by name and a touched
        /// set shows its info panel.
        /// </summary>
        [Fact]
        public void Dictionary_ListsTheCollectionAndATouchedCardShowsItsHero()
        {
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Dictionary");
            DictionaryWindow window = (DictionaryWindow)UIMgr.Instance.GetMainWindow(WindowType.dictionary);
            ScrollContent_ActorCardSlotUI cards = window.actorListUI.scrollContent;
            Assert.Equal(3, cards.itemCount);
            Assert.Equal(10011, cards.GetInstance(0).slotData.actorScript.ID);

            Touch(cards.GetInstance(1).gameObject);
            GameObject lists = window.transform.Find("Lists").gameObject;
            Assert.False(lists.activeSelf);
            Assert.True(window.actorInfoUI.gameObject.activeSelf);
            Assert.Equal(LocalizeMgr.GetLocalizeString(GameDataSheetManager.GetData<GDS_Actor>(10021).InName), window.actorInfoUI.actorName.text);
            // its two skills (attack, arrow rain) by type, the slots it has no skill for hidden
            Transform skills = window.actorInfoUI.transform.Find("Skills");
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_auto"), skills.Find("0/Type").GetComponent<Text>().text);
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_active"), skills.Find("1/Type").GetComponent<Text>().text);
            Assert.False(skills.Find("2").gameObject.activeSelf);
            // its detail button shows the touched hero's story
            Touch(window, "ActorInfo/Detail");
            SubWindow_HeroDetailInfo detail = (SubWindow_HeroDetailInfo)UIMgr.Instance.GetSubWindow(SubWindowType.heroDetailInfo);
            Assert.Equal(GameDataSheetManager.GetData<GDS_Actor>(10021).InName + "_story", detail.detailInfoArray[0].storyText.key);
            Touch(detail, "Close");

            Touch(window, "ActorInfo/Next");
            Assert.Equal(LocalizeMgr.GetLocalizeString(GameDataSheetManager.GetData<GDS_Actor>(10031).InName), window.actorInfoUI.actorName.text);

            GameMgr.OnEscapeFunc();
            Assert.False(window.actorInfoUI.gameObject.activeSelf);
            Assert.True(lists.activeSelf);

            // the rune tab lists the sets by name; a touched card shows its set and, at the grade stepped to, its runes
            Touch(window, "Tabs/Rune");
            RuneCardSlotUI rune = window.runeListUI.scrollContent.GetInstance(0);
            string setName = LocalizeMgr.GetLocalizeString("rune_" + rune.runeSetScript.IconPath);
            Assert.Equal(setName, rune.runeNameText.localizeTarget.text);
            Touch(rune.gameObject);
            Assert.True(window.runeInfoUI.gameObject.activeSelf);
            Assert.Equal(setName, window.runeInfoUI.Text_GdsName.text);
            Assert.Equal(LocalizeMgr.GetLocalizeString(GameDataSheetManager.GetData<GDS_Skill>(rune.runeSetScript.Set2PassiveSkill).InName), window.runeInfoUI.text_AbilityType_One.text);
            Touch(window, "RuneInfo/GradeUp");
            Touch(window, "RuneInfo/GradeUp");
            Assert.Equal(GDE_RuneType.Rune1, window.runeInfoUI.equipSlot[0].itemGdsData.RuneType);
            Assert.Equal(3, window.runeInfoUI.equipSlot[0].itemGdsData.RuneGrade);

            Touch(window, "Tabs/Accessory");
            Assert.False(window.runeInfoUI.gameObject.activeSelf);
            AccessoryCardSlotUI acc = window.accListUI.scrollContent.GetInstance(0);
            setName = LocalizeMgr.GetLocalizeString("ui_" + acc.accessorySetScript.IconPath);
            Assert.Equal(setName, acc.accessoryNameText.localizeTarget.text);
            Touch(acc.gameObject);
            Assert.True(window.accinfoUI.gameObject.activeSelf);
            Assert.Equal(setName, window.accinfoUI.Text_GdsName.text);
            Assert.Equal(GDE_AccessoryType.Necklace, window.accinfoUI.equipSlot[0].itemGdsData.AccessoryType);
        }

        /// <summary>
        /// A rune slot of a rune set's info (at grade 3, the sheet's first with runes) shows its rune in
        /// the detail panel, whose level buttons step the enchant level shown (0 to 15, round); an
        /// accessory slot alike (levels from 1).
        /// </summary>
        [Fact]
        public void Dictionary_ATouchedRuneOrAccessorySlotShowsItsDetailWhoseLevelButtonsStepIt()
        {
            EnterLobby();
            Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Dictionary");
            DictionaryWindow window = (DictionaryWindow)UIMgr.Instance.GetMainWindow(WindowType.dictionary);
            Touch(window, "Tabs/Rune");
            Touch(window.runeListUI.scrollContent.GetInstance(0).gameObject);
            Touch(window, "RuneInfo/GradeUp");
            Touch(window, "RuneInfo/GradeUp");
            Touch(window, "RuneInfo/Slots/1");
            Assert.True(window.runeInfoUI.runeDetailInfo.gameObject.activeSelf);
            Assert.Equal(LocalizeMgr.GetLocalizeString(window.runeInfoUI.equipSlot[1].itemGdsData.InName), Shown(window, "RuneInfo/Detail/Rune/Name"));
            Assert.False(window.transform.Find("RuneInfo/Detail/Rune/Level").gameObject.activeSelf);
            Touch(window, "RuneInfo/Detail/LevelUp");
            Assert.Equal("+1", Shown(window, "RuneInfo/Detail/Rune/Level"));
            Touch(window, "RuneInfo/Detail/LevelDown");
            Touch(window, "RuneInfo/Detail/LevelDown");
            Assert.Equal("+15", Shown(window, "RuneInfo/Detail/Rune/Level"));

            Touch(window, "Tabs/Accessory");
            Touch(window.accListUI.scrollContent.GetInstance(0).gameObject);
            Touch(window, "AccessoryInfo/Slots/1");
            Assert.Equal(LocalizeMgr.GetLocalizeString(window.accinfoUI.equipSlot[1].itemGdsData.InName), Shown(window, "AccessoryInfo/Detail/Accessory/Name"));
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_character_lv", "1"), Shown(window, "AccessoryInfo/Detail/Accessory/Level"));
            Touch(window, "AccessoryInfo/Detail/LevelUp");
            Assert.Equal(LocalizeMgr.GetLocalizeString("ui_character_lv", "2"), Shown(window, "AccessoryInfo/Detail/Accessory/Level"));
        }
    }
}
