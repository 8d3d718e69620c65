using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A scenario battle from the lobby, watched: the player's kills drop energy balls, and a touch on the
    /// battle UI's energy gauge collects them into the team energy.
    /// </summary>
    public class BattleEnergyScoreTests : ManagerFixture
    {
        [Fact]
        public void PlayerKill_DropsAnEnergyBall_ThatATouchOnTheEnergyGaugeCollectsIntoTheTeamEnergy()
        {
            // a ball drops on half the kills: seeded rolls make the battle repeatable
            typeof(RandomizerBattle).GetField("_random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(2));
            CombatPrepareWindow prepare = BattleTests.PrepareScenarioMap(0, 3);
            BattleHandle.GetBattleHandler(GDE_MapType.Scenario).battleControl.SetUser_AutoBattle(true);
            Touch(prepare, "Enter");
            RunUntil(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying);
            BattleStage stage = BattleMgr.instance.GetCurrentStage();
            // a ball lies on the field while the battle UI, with its gauge, is shown
            RunUntil(() => 0 < Object.FindObjectsOfType<EnergyBall>().Length && null != EnergyBallHandler.energyAcqurie);

            // each change of the team energy made by a ball at its goal: the energy before and after, and the ball's energy
            var credits = new List<float[]>();
            float last = stage.Player_Energy;
            stage.eventChangedTeamEnergy += (type, energy) =>
            {
                if (ActorType.Player != type)
                    return;
                EnergyBall arrived = Object.FindObjectsOfType<EnergyBall>().FirstOrDefault(ball => null != ball.goParent && ball.transform.position == ball.goParent.position);
                if (null != arrived)
                    credits.Add(new[] { last, energy, arrived.EnergyValue });
                last = energy;
            };
            int balls = Object.FindObjectsOfType<EnergyBall>().Length;
            Touch(GameObject.Find("battleUI_Default").transform, "UI/Energy");
            // they fly to the energy gauge of the battle UI's one skill slot controller
            BattleSkillSlotGroupController controller = Assert.Single(Object.FindObjectsOfType<BattleSkillSlotGroupController>());
            Assert.Same(stage.CurBattleUI.skillSlotController, controller);
            Assert.Empty(Object.FindObjectsOfType<BattleEnergyBallRenderer>());
            Assert.All(Object.FindObjectsOfType<EnergyBall>(), ball => Assert.Same(controller.energyBallUI.transform, ball.goParent));
            RunUntil(() => balls <= credits.Count);

            foreach (float[] credit in credits)
            {
                Assert.True(0f < credit[2]);
                Assert.Equal(Mathf.Min(credit[0] + credit[2], GameDB.TeamMaxEnergy), credit[1], 3);
            }
        }
    }
}
