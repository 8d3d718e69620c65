using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// The success rate ranking shown from SuccessRankMgr's reply, the tower's rank list, and the
    /// exploration mission's recommended attributes and success chance checked against the exploration team.
    /// </summary>
    public class SuccessRankExploreTests : ManagerFixture
    {
        [Fact]
        public void SuccessRank_TheTowersRankWindowAsksTheRankingOfTheClearedFloorAndShowsItsHeroesThenItsTeamsAndTheRankListItsClimbers()
        {
            // from the lobby: the tower window's success rank button, on the cleared floor of the normal difficulty
            EndlessTowerWindow tower = ModeTests.OpenEndlessTower("Normal");
            Touch(tower, "SuccessRank");
            SubWindow_EndlessTowerSuccessRank window = (SubWindow_EndlessTowerSuccessRank)UIMgr.Instance.GetSubWindow(SubWindowType.endlessTowerSuccessRank);
            SuccessRankActorList heroes = window.rankGroup.rankActorList;
            RunUntil(() => window.isVisible && heroes.scrollContent.itemCount == server.seed.successHeroRanks.Count);
            Assert.NotNull(SuccessRankMgr.Instance.rankData.FindRankActorInfo(server.seed.endlessTower.clearFloors[0], GDE_DifficultyType.Normal));

            SuccessRankActorListItem[] rows = heroes.scrollContent.GetComponentsInChildren<SuccessRankActorListItem>();
            Assert.Equal(new[] { "62.5%", "25.0%" }, rows.Select(row => row.percentText.text));
            Assert.Equal(new[] { 1f, 0.4f }, rows.Select(row => row.percentBar.fillAmount));
            Assert.False(window.rankGroup.rankTeamList.gameObject.activeSelf);

            // the team tab shows the teams of the same reply
            Touch(window, "Tabs/Teams");
            Assert.Equal(server.seed.successFormations.Count, window.rankGroup.rankTeamList.scrollContent.itemCount);
            Assert.True(window.rankGroup.rankTeamList.gameObject.activeSelf);
            Assert.False(heroes.gameObject.activeSelf);

            // the tower's rank list button: the top climbers of the difficulty; the hard tab asks its own
            Touch(window, "Close");
            Touch(tower, "RankList");
            SubWindow ranks = UIMgr.Instance.GetSubWindow(SubWindowType.endlessTowerRankList);
            ScrollContent_EndlessTowerRankListItem climbers = ranks.GetComponentInChildren<ScrollContent_EndlessTowerRankListItem>();
            System.Collections.Generic.List<DefEndlessTowerRankInfo> normal = server.seed.endlessTowerRanks[(int)GDE_DifficultyType.Normal];
            RunUntil(() => normal.Count == climbers.itemCount);
            Assert.Equal(normal[0].nickname, climbers.GetInstance(0).nickName.text);
            server.seed.endlessTowerRanks[(int)GDE_DifficultyType.Hard] = new System.Collections.Generic.List<DefEndlessTowerRankInfo> { new DefEndlessTowerRankInfo { rank = 1, nickname = "Climber", endlessTowerId = 5 }, new DefEndlessTowerRankInfo { rank = 2, nickname = "Walker", endlessTowerId = 2 } };
            Touch(ranks, "Tabs/Hard");
            RunUntil(() => 2 == climbers.itemCount);
            Assert.Equal("Climber", climbers.GetInstance(0).nickName.text);
        }

        [Fact]
        public void SuccessRank_TheSpecialDungeonsRankWindowShowsTheHeroesThenTheTeamsOfTheRaidPickedThere()
        {
            // from the lobby: the special dungeon window, the ancient god raid's group and map picked, its success rank button
            SpecialDungeonWindow dungeons = ModeTests.OpenSpecialDungeonWindow();
            Touch(dungeons, "List/Item" + dungeons.dungeonList.GetRaidDataList.FindIndex(data => SpeciaDungeonListItemType.special == data.eListType));
            RunUntil(() => 0 < dungeons.dungeonMapList.scrollContent.itemCount);
            Touch(dungeons.dungeonMapList.scrollContent.GetInstance(0).gameObject);
            Touch(dungeons, "SuccessRank");
            SubWindow_SuccessRank window = (SubWindow_SuccessRank)UIMgr.Instance.GetSubWindow(SubWindowType.successRank);
            RunUntil(() => window.isVisible && server.seed.successHeroRanks.Count == window.rankGroup.rankActorList.scrollContent.itemCount);

            Touch(window, "Tabs/Teams");
            Assert.Equal(server.seed.successFormations.Count, window.rankGroup.rankTeamList.scrollContent.itemCount);
        }

        [Fact]
        public void SuccessRank_ARankingFirstAnsweredEmptyIsShownWhenItsNextAnswerHoldsIt()
        {
            // the server has no ranking yet for the special dungeon's first group
            System.Collections.Generic.List<DefBattleStatHeroRank> heroRanks = server.seed.successHeroRanks.ToList();
            System.Collections.Generic.List<DefBattleStatFormation> formations = server.seed.successFormations.ToList();
            server.seed.successHeroRanks.Clear();
            server.seed.successFormations.Clear();
            SpecialDungeonWindow dungeons = ModeTests.OpenSpecialDungeonWindow();
            Touch(dungeons, "List/Item0");
            RunUntil(() => 0 < dungeons.dungeonMapList.scrollContent.itemCount);
            Touch(dungeons.dungeonMapList.scrollContent.GetInstance(0).gameObject);
            Touch(dungeons, "SuccessRank");
            SubWindow_SuccessRank window = (SubWindow_SuccessRank)UIMgr.Instance.GetSubWindow(SubWindowType.successRank);
            RunUntil(() => window.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(0, window.rankGroup.rankActorList.scrollContent.itemCount);
            Touch(window, "Close");
            RunUntil(() => !window.gameObject.activeSelf);

            // the ranking filled on the server: the window opened again shows its heroes, then its teams
            server.seed.successHeroRanks.AddRange(heroRanks);
            server.seed.successFormations.AddRange(formations);
            Touch(dungeons, "SuccessRank");
            RunUntil(() => window.isVisible && !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(heroRanks.Count, window.rankGroup.rankActorList.scrollContent.itemCount);
            Touch(window, "Tabs/Teams");
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            Assert.Equal(formations.Count, window.rankGroup.rankTeamList.scrollContent.itemCount);
        }

        [Fact]
        public void Exploration_ListRowsRecommendedAttributesAreCheckedByTheTeamFormedInThePrepareWindow()
        {
            // from the lobby: the exploration list's first row shows its explore's recommended classes and elements
            CombatPrepareExploreWindow window = ModeTests.OpenExplorePrepare(out Exploremissionitem row);
            GDS_ClientDefine.GDS_Explore explore = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(ExploreMissionMgr.Instance.selectedExploreId);
            GDE_ActorClass[] classes = { explore.RecClass1, explore.RecClass2, explore.RecClass3 };
            GDE_ActorElement[] elements = { explore.RecElement1, explore.RecElement2, explore.RecElement3 };
            ActorAttributeUI[] slots = row.AttributeGroup.ActorAttributeClass.Concat(row.AttributeGroup.ActorAttributeElement).ToArray();
            Assert.Equal(classes.Select(c => GDE_ActorClass.None != c).Concat(elements.Select(e => GDE_ActorElement.None != e)), slots.Select(slot => slot.gameObject.activeSelf));
            Assert.DoesNotContain(slots, slot => slot.GetCheckStage());

            // a hero of the prepare window's list put in the exploration team checks its class and element
            ActorCardSlotUI card = window.actorListUI.actorScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>().GetInstance(0);
            ActorData hero = card.slotData.actorData;
            Touch(card.gameObject);
            RunUntil(() => BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, 0).actorSerialArray.Contains(hero.actorSerialID));
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == System.Array.IndexOf(classes, hero.actorClass)).Concat(Enumerable.Range(0, 3).Select(i => i == System.Array.IndexOf(elements, hero.actorElement))),
                slots.Select(slot => slot.GetCheckStage()));
            Assert.Contains(slots, slot => slot.GetCheckStage());
        }

        [Fact]
        public void Exploration_ATeamUnderTheRecommendedPowerShowsItsChanceScaledByItsPower()
        {
            // the three heroes (772 power) out on explore 4 (800 recommended) since now: each meets one of its three classes
            // and elements, 6 of its 7 shares (8568); their chance is that much of the power asked, 82%, not none
            server.seed.explores[4] = new DefExplore { exploreId = 4, startTime = System.DateTime.UtcNow.Ticks, actor_list = { 1001, 1002, 1003 } };
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            RunUntil(() => null != ExploreMissionMgr.Instance.FindExplore(4));

            // from the lobby: the exploration list's tab of explorations under way shows the row's chance
            TouchBuilding(EnterLobby(), "Exploration");
            windowExplorationMission list = (windowExplorationMission)UIMgr.Instance.GetMainWindow(WindowType.explorationPreparelist);
            RunUntil(() => list.isVisible);
            Touch(list, "Tabs/Processing");
            RunUntil(() => 0 < list.exploationProcessingMission.contentExploreMission.itemCount);
            Text desc = list.exploationProcessingMission.contentExploreMission.GetInstance(0)._textMainDesc;
            RunUntil(() => desc.text.Contains("%"));
            Assert.EndsWith(" <color=#F0862DFF>82<color=#F0862DFF>%</color></color>", desc.text);
        }
    }
}
