using System.Collections.Generic;
using Xunit;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// Recommending a hero comment, and a sold hero leaving its teams as it leaves the
    /// account.
    /// </summary>
    public class HeroCommentSaleTests : ManagerFixture
    {
        [Fact]
        public void Assessment_RecommendedCommentCountsOneMore()
        {
            ActorData archer = ActorDataMgr.Instance.GetActorData(1002);
            // The comment is seeded with 4 recommendations, so one more recommend shows 5.
            server.seed.comments.Add(new DefHeroCommunityComment { communityUid = 900, bundleId = archer.actorID, recommandCount = 4, comments = "nice", nickname = "Other" });
            HeroInfoWindow hero = HeroTests.OpenHeroWindow();
            HeroTests.Touch(hero.actorListUI.contentActorList, 1002);
            Touch(hero, "Info/Assessment");
            Actorassessment window = (Actorassessment)UIMgr.Instance.GetSubWindow(SubWindowType.assessment);
            Assessmentlistitem item = null;
            // The list fills from an answer, so both the row and its data must be there before it
            // is touched.
            RunUntil(() => null != (item = window.contentActorList.GetInstance(0)) && null != item.ItemAssessmentData);

            Touch(item, "Recommend");
            RunUntil(() => item.goRecommand.activeSelf);
            Assert.Equal("5", item.Text_likeCount.text);
        }

        [Fact]
        public void BattleTeam_SoldHeroLeavesItsTeam()
        {
            bool saved = false;
            BattleTeamMgr.eventChangedBattleTeamMember += type => saved = true;
            // Team 1 holds 1002 in place 0 and 1001 in place 1.
            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Normal, 1, new ulong[] { 1002, 1001 });
            RunUntil(() => saved);
            // Taken before the sale, since the lookup returns null afterwards.
            ActorData sold = ActorDataMgr.Instance.GetActorData(1002);

            ActorDataMgr.Instance.TrySellHero(new List<ulong> { 1002 });
            RunUntil(() => null == ActorDataMgr.Instance.GetActorData(1002));

            BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Normal, 1);
            // With 1002 gone, 1001 moves up to place 0 and place 1 is left empty.
            Assert.Equal(1001UL, team.GetMember(0).actorSerialID);
            Assert.Null(team.GetMember(1));
            Assert.False(sold.isTeamMember);
        }
    }
}
