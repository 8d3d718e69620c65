using System.Collections.Generic;
using System.Reflection;
using Xunit;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// Parts nothing called: recommending a hero comment, the in-app entry of goods bought for cash,
    /// a hero leaving its teams when it leaves the account.
    /// </summary>
    public class HandOnCallsTests : ManagerFixture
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
        public void Shop_CashGoodsBoughtMarkTheirInAppEntry()
        {
            GDS_Shop goods = new GDS_Shop { ID = 9103, InName = "shop_cash", PriceType = GDE_PriceType.RealCash, Price = 1200, BillingCode = "gem_3", Icon = "" };
            HiveSDKMgr hive = HiveSDKMgr.Instance;
            string pid = hive.GetInappPID(goods.BillingCode);
            // as the store's catalog brings it
            var catalog = (Dictionary<string, InappDescriptionData>)typeof(HiveSDKMgr).GetField("_inappDescDic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hive);
            catalog[pid] = new InappDescriptionData(pid, "$9.99", "gems", "gems", "USD", "9990000");
            try
            {
                Assert.True(ShopMgr.Instance.TryBuy(goods));
                Assert.Equal(goods.ID, hive.FindInApp(goods.BillingCode).shopID);
            }
            finally
            {
                catalog.Remove(pid);
            }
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
