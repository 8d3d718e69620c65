using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A friend's hero taken into battle: picked in the combat prepare window's friend list, it walks
    /// into the first field beside the team.
    /// </summary>
    public class CombatFriendTests : ManagerFixture
    {
        [Fact]
        public void CombatPrepare_FriendPickedJoinsTheBattleAsFriendActor()
        {
            try
            {
                // from the lobby: the first scenario map's prepare window, a team of three formed in it; the friend list's
                // select button of its friend, then enter
                CombatPrepareWindow prepare = BattleTests.PrepareScenarioMap(0, 3);
                CombatPrepareFriendList list = prepare.subGroupUI.friendList;
                RunUntil(() => list.gameObject.activeInHierarchy && 1 == list.scrollContent.itemCount);
                Touch(list.scrollContent.GetInstance(0), "Select");
                Assert.True(list.scrollContent.GetInstance(0).selectImage.activeSelf);
                Touch(prepare, "Enter");
                // the pick goes with this battle only: the list no longer marks it
                Assert.False(list.scrollContent.GetInstance(0).selectImage.activeSelf);

                RunUntil(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying);
                Actor friend = BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Player).Single(actor => actor.isFriendActor);
                Assert.Equal(server.seed.friends[0].heroId, friend.actorID);
                Assert.Equal(3, BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Player).Count(actor => !actor.isFriendActor));
                // it stands on the back row (field positions 20-24), on a line none of the team stands on
                Assert.InRange(friend.startPosIndex, 20, 24);
                Assert.DoesNotContain(friend.startPosIndex % 5, BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Player).Where(actor => !actor.isFriendActor).Select(actor => actor.startPosIndex % 5));
            }
            finally
            {
                FriendDataMgr.Instance.SelectCombatFriend(default(FriendData));
            }
        }
    }
}
