// Stand-in for the game server's record of the account's finished tutorials, kept in the seed's
// account (the login hands them back).
namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    static class TutorialAnswers
    {
        [Answer(Protocol.TUTORIAL_COMPLETE_ACK)]
        static S2C_TutorialComplete TutorialComplete(Seed seed, C2S_TutorialComplete req)
        {
            if (!seed.account.tutorials.Contains(req.tutorialId))
                seed.account.tutorials.Add(req.tutorialId);
            S2C_TutorialComplete res = new S2C_TutorialComplete();
            res.tutorials.AddRange(seed.account.tutorials);
            return res;
        }
    }
}
