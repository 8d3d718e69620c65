using GDS_ClientDefine;
using ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hero events windows listen to, raised where their state changes: the growup answer ends
    /// the ingredient animation, a touched worn accessory or rune opens its inventory, a rune or
    /// accessory picked there opens its tooltip, the formation button switches the team formation
    /// mode, a team changed on the client is drawn again.
    /// </summary>
    public class HeroEventTests : ManagerFixture
    {
        internal static T OpenPrefab<T>(string _name) where T : Component
        {
            T component = Object.Instantiate(Resources.Load<T>("heroEvents/" + _name));
            component.gameObject.SetActive(true);
            return component;
        }

        [Fact]
        public void Growup_AnswerEndsTheIngredientAnimationOfThePanel()
        {
            ActorData knight = ActorDataMgr.Instance.GetActorData(1001);
            ActorDataMgr.Instance.SelectActorData(knight);
            GameObject slot_go = new GameObject("slot");
            Animator animator = slot_go.AddComponent<Animator>();
            ActorGrowupWindow_Growup panel = OpenPrefab<ActorGrowupWindow_Growup>("growup");
            panel.ingredientSlotArray = new[] { slot_go.AddComponent<GrowupIngredientSlot>() };
            panel.Init();

            ActorDataMgr.Instance.ToggleIngredient(ActorDataMgr.Instance.GetActorData(1002), 1);
            panel.OnClickGrowup();
            RunUntil(() => !animator.enabled);
            Assert.Equal(1560, knight.actorExp);
        }

        [Fact]
        public void Accessory_TouchedWornAccessoryIsHighlightedAndOpensTheInventory()
        {
            GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AccessoryMgr>().DataList[9501] = new GDS_Accessory { ID = 9501, InName = "acc_9501",
                AccessoryType = GDE_AccessoryType.Ring, AccGrade = 1, IconPath = "icon/acc" };
            server.seed.accessories.Add(new DefAccessory { accessoryUid = 95001, accessoryId = 9501, level = 1, heroUid = 1001 });
            AccessoryDataMgr.Instance.TryAccessoryList();
            RunUntil(() => null != AccessoryDataMgr.Instance.FindAccessory(95001));
            ActorDataMgr.Instance.SelectActorData(ActorDataMgr.Instance.GetActorData(1001));

            OpenPrefab<HeroInfoWindow_Accessory>("heroAccessory");
            HeroAccessorySlot slot = OpenPrefab<HeroAccessorySlot>("slot");
            slot.Init(AccessoryDataMgr.Instance.FindAccessory(95001));
            bool opened = false;
            System.Action<bool> on_open = _is_open => opened = _is_open;
            ActorDataMgr.eventOpenAccessoryInven += on_open;
            slot.OnPointerClick(new PointerEventData(null));
            ActorDataMgr.eventOpenAccessoryInven -= on_open;

            Assert.True(slot.selectEffectObj.activeSelf);
            Assert.True(opened);
        }

        RuneData HeldRune(ulong _uid, int _rune_id, ulong _hero_uid = 0)
        {
            GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RuneMgr>().DataList[_rune_id] = new GDS_Rune { ID = _rune_id, InName = "rune_" + _rune_id, RuneGrade = 3, MaxEnchantAbility = 5, IconPath = "rune" };
            server.seed.runes.Add(new DefRune { runeUid = _uid, runeId = _rune_id, heroUid = _hero_uid });
            RuneDataMgr.Instance.TryRuneList();
            RunUntil(() => null != RuneDataMgr.Instance.FindRune(_uid));
            return RuneDataMgr.Instance.FindRune(_uid);
        }

        [Fact]
        public void Rune_TouchedWornRuneIsHighlightedAndOpensTheInventory()
        {
            RuneData rune = HeldRune(95004, 9504, 1001);
            ActorDataMgr.Instance.SelectActorData(ActorDataMgr.Instance.GetActorData(1001));

            OpenPrefab<HeroInfoWindow_Rune>("heroRune");
            HeroRuneSlot slot = OpenPrefab<HeroRuneSlot>("runeSlot");
            slot.Init(rune);
            bool opened = false;
            System.Action<bool> on_open = _is_open => opened = _is_open;
            ActorDataMgr.eventOpenRuneInven += on_open;
            slot.OnPointerClick(new PointerEventData(null));
            ActorDataMgr.eventOpenRuneInven -= on_open;

            Assert.True(slot.selectEffectObj.activeSelf);
            Assert.True(opened);
        }

        [Fact]
        public void Team_FormationButtonSwitchesTheFormationModeOfTheTeamTabs()
        {
            CombatPrepareWindow prepare = OpenPrefab<CombatPrepareWindow>("combatPrepare");
            TeamSelectToggle tabs = OpenPrefab<TeamSelectToggle>("teamTabs");

            prepare.OnClickDeployTeam();
            Assert.True(tabs.isDeploy);
            prepare.OnClickDeployTeam();
            Assert.False(tabs.isDeploy);
        }

        [Fact]
        public void Team_HeroTouchedIntoTheRaidTeamRedrawsThePositionBonus()
        {
            GameDataSheetManager.GetReader<GDS_ClientReader.GDS_PositionBonusMgr>().DataList[99001] = new GDS_PositionBonus { ID = 99001, MeleeCount = 1 };
            BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamType.GuildRaid, 0);
            OpenPrefab<GuildRaidTeamSelect>("raidTeam");
            CombatPositionBonus bonus = OpenPrefab<CombatPositionBonus>("positionBonus");
            GameObject texts = bonus.attackText.transform.parent.gameObject;
            Assert.False(texts.activeSelf);

            TouchSlotUI card = new GameObject("card").AddComponent<TouchSlotUI>();
            card.touchSlotType = GameSlotType.TotalList_ActorCardSlot;
            card.gameObject.AddComponent<ActorCardSlotUI>().Init(ActorDataMgr.Instance.GetActorData(1001));
            card.OnPointerClick(new PointerEventData(null));

            Assert.Equal(1001UL, BattleTeamMgr.GetCurrentBattleTeam().GetMember(0).actorSerialID);
            Assert.True(texts.activeSelf);
        }
    }
}
