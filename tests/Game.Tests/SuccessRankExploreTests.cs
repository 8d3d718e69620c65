using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The success rate ranking shown from SuccessRankMgr's reply, and the exploration mission's
    /// recommended attributes checked against the exploration team.
    /// </summary>
    public class SuccessRankExploreTests : ManagerFixture
    {
        static T MakeInactive<T>(string _name) where T : Component
        {
            GameObject go = new GameObject(_name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        [Fact]
        public void SuccessRank_GroupAsksTheRankingAndShowsItsHeroesThenItsTeams()
        {
            // the rank group as its prefab holds it: the hero list and the team list, each a scroll of rows
            SuccessRankActorListItem actorRow = MakeInactive<SuccessRankActorListItem>("actorRow");
            actorRow.percentText = actorRow.gameObject.AddComponent<Text>();
            actorRow.percentBar = new GameObject("bar").AddComponent<Image>();
            actorRow.percentBar.transform.SetParent(actorRow.transform);
            SuccessRankActorList actorList = MakeInactive<SuccessRankActorList>("actorList");
            actorList.scrollContent = new GameObject("actorContent").AddComponent<ScrollContent_SuccessRankActorListItem>();
            actorList.scrollContent.itemPrefab = actorRow.gameObject;
            actorList.gameObject.SetActive(true);

            SuccessRankTeamList teamList = MakeInactive<SuccessRankTeamList>("teamList");
            teamList.scrollContent = new GameObject("teamContent").AddComponent<ScrollContent_SuccessRankTeamListItem>();
            teamList.scrollContent.itemPrefab = MakeInactive<SuccessRankTeamListItem>("teamRow").gameObject;
            teamList.gameObject.SetActive(true);

            SuccessRankGroup group = new GameObject("rankGroup").AddComponent<SuccessRankGroup>();
            group.rankActorList = actorList;
            group.rankTeamList = teamList;

            group.Init(GDE_DifficultyType.Hard, 905, SuccessRankType.rankActor, GDE_MapType.EndlessTower);
            RunUntil(() => actorList.scrollContent.itemCount == server.seed.successHeroRanks.Count);

            SuccessRankActorListItem[] rows = actorList.scrollContent.GetComponentsInChildren<SuccessRankActorListItem>();
            Assert.Equal(new[] { "62.5%", "25.0%" }, rows.Select(row => row.percentText.text));
            Assert.Equal(new[] { 1f, 0.4f }, rows.Select(row => row.percentBar.fillAmount));
            Assert.False(teamList.gameObject.activeSelf);

            // the team tab shows the teams of the same reply
            group.Init(GDE_DifficultyType.Hard, 905, SuccessRankType.rankTeam, GDE_MapType.EndlessTower);
            Assert.Equal(server.seed.successFormations.Count, teamList.scrollContent.itemCount);
            Assert.True(teamList.gameObject.activeSelf);
            Assert.False(actorList.gameObject.activeSelf);
        }

        [Fact]
        public void Exploration_RecommendedAttributesAreCheckedByTheTeamMembers()
        {
            ActorAttributeGroup group = MakeInactive<ActorAttributeGroup>("attributes");
            ActorAttributeUI[] slots = Enumerable.Range(0, 6).Select(i =>
            {
                ActorAttributeUI slot = new GameObject("slot" + i).AddComponent<ActorAttributeUI>();
                slot.checkObj = new GameObject("check" + i);
                return slot;
            }).ToArray();
            group.ActorAttributeClass = slots.Take(3).ToArray();
            group.ActorAttributeElement = slots.Skip(3).ToArray();
            group.gameObject.SetActive(true);

            ActorData hero = ActorDataMgr.Instance.GetActorData(1001);
            GDE_ActorElement otherElement = hero.actorElement == GDE_ActorElement.Fire ? GDE_ActorElement.Water : GDE_ActorElement.Fire;
            GDS_ClientDefine.GDS_Explore explore = new GDS_ClientDefine.GDS_Explore();
            explore.RecClass1 = hero.actorClass;
            explore.RecClass2 = GDE_ActorClass.None;
            explore.RecClass3 = GDE_ActorClass.None;
            explore.RecElement1 = otherElement;
            explore.RecElement2 = hero.actorElement;
            explore.RecElement3 = GDE_ActorElement.None;
            group.SetAttributeType(explore);

            Assert.Equal(new[] { true, false, false, true, true, false }, slots.Select(slot => slot.gameObject.activeSelf));
            Assert.DoesNotContain(slots, slot => slot.GetCheckStage());

            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Exploration, 0, new ulong[] { 1001 });
            RunUntil(() => slots[0].GetCheckStage());

            Assert.Equal(new[] { true, false, false, false, true, false }, slots.Select(slot => slot.GetCheckStage()));
            Assert.True(slots[4].checkObj.activeSelf);
        }
    }
}
