using System.Linq;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hero events windows listen to, raised where their state changes: the growup answer ends
    /// the ingredient animation, a touched worn accessory or rune opens its inventory, a rune or
    /// accessory picked there opens its tooltip, the formation button switches the team formation
    /// mode of the team tabs.
    /// </summary>
    public class HeroEventTests : ManagerFixture
    {
        [Fact]
        public void Growup_AnswerEndsTheIngredientAnimationOfThePanel()
        {
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);
            HeroInfoWindow window = HeroTests.OpenHeroWindow(1001);
            Touch(window, "Info/Growup");
            ScrollContent_ActorCardSlotUI list = window.growupWindow.selectList.scrollContent;
            // Marks hero 1002 as the ingredient to feed to 1001.
            for (int i = 0; i < list.itemCount; i++)
                if (1002UL == list.GetInstance(i).slotData.actorData.actorSerialID)
                    Touch(list.GetInstance(i).gameObject);
            // This is the first ingredient slot's animator; it runs until the growup answer
            // disables it.
            Animator animator = window.growupWindow.growupInfo.ingredientSlotArray[0].GetComponent<Animator>();

            Touch(window, "Growup/Info/Feed");
            RunUntil(() => !animator.enabled);
            // 1560 is the knight's experience as the growup answer reports it.
            Assert.Equal(1560, knight.actorExp);
        }

        [Fact]
        public void Accessory_TouchedWornAccessoryIsHighlightedAndOpensTheInventory()
        {
            // Accessory 701 is put on 1001 in the seed and the list is reloaded, so the window
            // opens with it worn.
            server.seed.accessories.Find(a => a.accessoryUid == 701).heroUid = 1001;
            AccessoryDataMgr.Instance.TryAccessoryList();
            RunUntil(() => AccessoryDataMgr.Instance.FindAccessory(701).IsEquipped);
            HeroInfoWindow window = HeroTests.OpenHeroWindow(1001);
            Touch(window, "Inventory/Tabs/Accessory");
            HeroAccessorySlot slot = window.GetComponentsInChildren<HeroAccessorySlot>().First(worn => null != worn.curAccessoryData && 701UL == worn.curAccessoryData.AccessorySerialID);
            bool opened = false;
            // The handler is removed right after the touch because the event is static and
            // outlives the test.
            System.Action<bool> on_open = _is_open => opened = _is_open;
            ActorDataMgr.eventOpenAccessoryInven += on_open;
            Touch(slot.gameObject);
            ActorDataMgr.eventOpenAccessoryInven -= on_open;

            Assert.True(slot.selectEffectObj.activeSelf);
            Assert.True(opened);
        }

        [Fact]
        public void Rune_TouchedWornRuneIsHighlightedAndOpensTheInventory()
        {
            // The rune slots are found without switching tabs.
            server.seed.runes.Find(r => r.runeUid == 601).heroUid = 1001;
            RuneDataMgr.Instance.TryRuneList();
            RunUntil(() => RuneDataMgr.Instance.FindRune(601).IsEquipped);
            HeroInfoWindow window = HeroTests.OpenHeroWindow(1001);
            HeroRuneSlot slot = window.GetComponentsInChildren<HeroRuneSlot>().First(worn => null != worn.curRuneData && 601UL == worn.curRuneData.runeSerialID);
            bool opened = false;
            System.Action<bool> on_open = _is_open => opened = _is_open;
            ActorDataMgr.eventOpenRuneInven += on_open;
            Touch(slot.gameObject);
            ActorDataMgr.eventOpenRuneInven -= on_open;

            Assert.True(slot.selectEffectObj.activeSelf);
            Assert.True(opened);
        }

        [Fact]
        public void Team_FormationButtonSwitchesTheFormationModeOfTheTeamTabs()
        {
            // the scenario prepare window, its deploy button pressed
            CombatPrepareWindow prepare = BattleTests.PrepareScenarioMap(0, 0);
            Assert.True(prepare.toggleGroup.isDeploy);
            // while deploying, another team tab pressed: the team's tab stays on, the team stays
            ToggleGroupUI tabs = prepare.toggleGroup.toggleGroup;
            int team = BattleTeamMgr.Instance.currentTeamIndex;
            // Tab names count from 1 and team indices from 0, so this is the tab after the team's,
            // wrapping round. With 3 tabs and team 2 it is tab 1.
            Touch(prepare, "Tabs/" + ((team + 1) % tabs.toggleList.Count + 1));
            // While deploying, the selection goes back to the team's tab.
            RunUntil(() => team == tabs.selectedIndex);
            Assert.True(tabs.toggleList[team].IsOn());
            Assert.Equal(team, BattleTeamMgr.Instance.currentTeamIndex);
            // A second press ends deploy mode.
            Touch(prepare, "Deploy");
            Assert.False(prepare.toggleGroup.isDeploy);
        }
    }
}
