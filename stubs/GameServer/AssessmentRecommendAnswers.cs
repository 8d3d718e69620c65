// Stand-in for the game server's recommendation of a hero comment: the account's recommendation
// of a comment in the seed is turned on or off, and the comment's count follows.
namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    static class AssessmentRecommendAnswers
    {
        [Answer(Protocol.HERO_COMMUNITY_RECOMMAND_ACK)]
        static S2C_HeroCommunity_Recommand HeroCommunityRecommand(Seed seed, C2S_HeroCommunity_Recommand req)
        {
            S2C_HeroCommunity_Recommand res = new S2C_HeroCommunity_Recommand();
            DefHeroCommunityComment comment = seed.comments.Find(c => c.communityUid == req.communityUid);
            if (comment != null)
            {
                comment.recommanded = !comment.recommanded;
                comment.recommandCount += comment.recommanded ? 1 : -1;
                res.communityUid = comment.communityUid;
                res.recommandCount = comment.recommandCount;
            }
            return res;
        }
    }
}
