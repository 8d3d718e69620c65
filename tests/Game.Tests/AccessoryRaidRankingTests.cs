using GDS_ClientDefine;
using ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The events windows listen to, raised where their state changes: the accessory upgrade's
    /// answer and animation, the guild raid's tickets, the world team arena's ranking.
    /// </summary>
    public class AccessoryRaidRankingTests : ManagerFixture
    {
        static T OpenPrefab<T>(string _name) where T : Component
        {
            T component = Object.Instantiate(Resources.Load<T>("events/" + _name));
            component.gameObject.SetActive(true);
            return component;
        }

        static void AddAccessoryRow(int _id, int _next_id)
        {
            GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AccessoryMgr>().DataList[_id] = new GDS_Accessory { ID = _id, InName = "acc_" + _id,
                AccessoryType = GDE_AccessoryType.Ring, AccGrade = 1, AccSet = 0, AccPromotePrice = 100, NextGradeAcc = _next_id, IconPath = "icon/acc" };
        }

        [Fact]
        public void Accessory_PromotionAnswerLiftsTheBlindAndTheEnchantAnimationEndRedrawsTheHero()
        {
            AddAccessoryRow(9401, 9402);
            AddAccessoryRow(9402, 0);
            server.seed.accessories.Add(new DefAccessory { accessoryUid = 94001, accessoryId = 9401, level = 1 });
            server.seed.accessories.Add(new DefAccessory { accessoryUid = 94002, accessoryId = 9401, level = 1 });
            server.seed.accessories.Add(new DefAccessory { accessoryUid = 94003, accessoryId = 9402, level = 1, heroUid = 1001 });
            AccessoryDataMgr.Instance.TryAccessoryList();
            RunUntil(() => 3 <= AccessoryDataMgr.Instance.accessoryCount);

            // the promotion: the screen is blinded from the click until the answer
            AccessoryDataMgr.Instance.SelectAccessory(AccessoryDataMgr.Instance.FindAccessory(94001));
            ActorAccessoryPromotionWindow_Promotion promotion = OpenPrefab<ActorAccessoryPromotionWindow_Promotion>("promotion");
            promotion.Init();
            TouchSlotUI material = new GameObject("material").AddComponent<TouchSlotUI>();
            material.touchSlotType = GameSlotType.TotalList_AccCardTotallist;
            material.gameObject.AddComponent<AccessoryCardSlotUI>().Init(AccessoryDataMgr.Instance.FindAccessory(94002));
            material.OnPointerClick(new PointerEventData(null));
            promotion.OnClick_Promotion();
            Assert.True(promotion.GobliendImage.activeSelf);
            RunUntil(() => 9402 == AccessoryDataMgr.Instance.FindAccessory(94001).AccessoryScript.ID);
            Assert.False(promotion.GobliendImage.activeSelf);

            // the enchant animation's end: the hero's accessory panel shows what the hero wears
            ActorDataMgr.Instance.SelectActorData(ActorDataMgr.Instance.GetActorData(1001));
            HeroInfoWindow_Accessory panel = OpenPrefab<HeroInfoWindow_Accessory>("heroAccessory");
            HeroAccessorySlot[] slots = new HeroAccessorySlot[4];
            for (int i = 0; i < slots.Length; ++i)
                slots[i] = OpenPrefab<HeroAccessorySlot>("slot");
            panel.accessorySlotGroup.accessorySlotArray = slots;
            Assert.Null(slots[(int)GDE_AccessoryType.Ring].curAccessoryData);

            new AccEnchantBehavviour().OnStateExit(null, new AnimatorStateInfo(), 0);
            Assert.Equal(94003UL, slots[(int)GDE_AccessoryType.Ring].curAccessoryData.AccessorySerialID);
        }

        [Fact]
        public void GuildRaid_InfoRefreshesTheLobbyTicket()
        {
            server.seed.guildRaidInfo.remainCount = 3;
            LobbyUI_GuildRaidTicket ticket = OpenPrefab<LobbyUI_GuildRaidTicket>("raidTicket");

            GuildRaidMgr.Instance.TryGuildRaidInfo();
            RunUntil(() => ticket.valueText.text.StartsWith("3/"));
        }

        [Fact]
        public void WorldTeamArena_MyRankingArrivesInItsPanel()
        {
            server.seed.worldPvp.score = 1234;
            WorldTeamArenaMyRankUI rank = OpenPrefab<WorldTeamArenaMyRankUI>("worldRank");

            RunUntil(() => "1234" == rank.scoreText.text);
            Assert.Equal(1234, ((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld)).curScore);
            // my rank, the seed's ranking row of the account
            Assert.Equal(server.seed.pvpRanks.Find(row => row.accountUid == server.seed.account.accountUid).rank.ToString(), rank.rankText.text);
        }
    }
}
