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
            ulong[] heroes = server.seed.heroes.Take(3).Select(hero => hero.heroUid).ToArray();
            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Normal, 0, heroes);
            RunUntil(() => !BattleTeamMgr.GetCurrentBattleTeam().IsEmpty());
            int mapId = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_MapMgr>().DataList.Values
                .Where(map => GDE_MapType.Scenario == map.MapType && 0 < map.MaxStageCount
                              && null != GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(map.ID))
                .Min(map => map.ID);
            BattleHandle.SelectMap(mapId);

            try
            {
                // the friend panel, hidden as the window's view holds it, shows when the window opens; its friend's select button, then enter
                CombatPrepareWindow prepare = (CombatPrepareWindow)UIMgr.OpenWindow(WindowType.combatPrepare);
                CombatPrepareFriendList list = prepare.subGroupUI.friendList;
                RunUntil(() => list.gameObject.activeInHierarchy && 1 == list.scrollContent.itemCount);
                Touch(list.scrollContent.GetInstance(0), "Select");
                Assert.True(list.scrollContent.GetInstance(0).selectImage.activeSelf);
                Touch(prepare, "Enter");

                RunUntil(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying);
                Actor friend = BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Player).Single(actor => actor.isFriendActor);
                Assert.Equal(server.seed.friends[0].heroId, friend.actorID);
                Assert.Equal(3, BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Player).Count(actor => !actor.isFriendActor));
            }
            finally
            {
                FriendDataMgr.Instance.SelectCombatFriend(default(FriendData));
            }
        }
    }
}
