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
            server.seed.comments.Add(new DefHeroCommunityComment { communityUid = 900, bundleId = archer.actorID, recommandCount = 4, comments = "nice", nickname = "Other" });
            ActorDataMgr.Instance.SelectActorData(archer);
            Actorassessment window = (Actorassessment)UIMgr.OpenSubWindow(SubWindowType.assessment);
            Assessmentlistitem item = null;
            RunUntil(() => null != (item = window.contentActorList.GetInstance(0)) && null != item.ItemAssessmentData);

            item.OnClick_Recommand();
            RunUntil(() => item.goRecommand.activeSelf);
            Assert.Equal("5", item.Text_likeCount.text);
            UIMgr.CloseSubWindow(SubWindowType.assessment);
        }

        [Fact]
        public void BattleTeam_SoldHeroLeavesItsTeam()
        {
            bool saved = false;
            BattleTeamMgr.eventChangedBattleTeamMember += type => saved = true;
            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Normal, 1, new ulong[] { 1002, 1001 });
            RunUntil(() => saved);
            ActorData sold = ActorDataMgr.Instance.GetActorData(1002);

            ActorDataMgr.Instance.TrySellHero(new List<ulong> { 1002 });
            RunUntil(() => null == ActorDataMgr.Instance.GetActorData(1002));

            BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Normal, 1);
            Assert.Equal(1001UL, team.GetMember(0).actorSerialID);
            Assert.Null(team.GetMember(1));
            Assert.False(sold.isTeamMember);
        }
    }
}
