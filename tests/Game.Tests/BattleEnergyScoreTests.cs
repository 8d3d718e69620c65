using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// BattleTests' scenario battle, watched: the player's kills drop energy balls that are
    /// collected into the team energy.
    /// </summary>
    public class BattleEnergyScoreTests
    {
        static void RunScenarioBattle()
        {
            using (BattleTests battle = new BattleTests())
                battle.ScenarioBattle_WonWithATeamFormedInThePrepareWindowPaysTheClientAndLeavesForTheLobby();
        }

        /// <summary>
        /// Notes each change of the player team's energy made by a ball that has reached its goal
        /// (the energy gauge): the energy before and after, and the ball's energy.
        /// </summary>
        class BallWatcher : MonoBehaviour
        {
            public readonly List<float[]> credits = new List<float[]>();
            BattleStage stage;
            float last;

            void Update()
            {
                if (stage == BattleMgr.instance.GetCurrentStage() || null == BattleMgr.instance.GetCurrentStage())
                    return;
                stage = BattleMgr.instance.GetCurrentStage();
                last = stage.Player_Energy;
                stage.eventChangedTeamEnergy += (type, energy) =>
                {
                    if (ActorType.Player != type)
                        return;
                    EnergyBall arrived = FindObjectsOfType<EnergyBall>().FirstOrDefault(ball => null != ball.goParent && ball.transform.position == ball.goParent.position);
                    if (null != arrived)
                        credits.Add(new[] { last, energy, arrived.EnergyValue });
                    last = energy;
                };
            }
        }

        [Fact]
        public void PlayerKill_DropsAnEnergyBall_ThatIsCollectedIntoTheTeamEnergy()
        {
            GameObject go = new GameObject("ballWatcher");
            Object.DontDestroyOnLoad(go);
            BallWatcher watcher = go.AddComponent<BallWatcher>();
            try
            {
                // a ball drops on half the kills: seeded rolls make each battle repeatable, and
                // the next seed plays again while no ball was collected
                for (int seed = 1; seed <= 5 && 0 == watcher.credits.Count; ++seed)
                {
                    typeof(RandomizerBattle).GetField("_random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(seed));
                    RunScenarioBattle();
                }
            }
            finally
            {
                Object.Destroy(go);
            }

            Assert.NotEmpty(watcher.credits);
            foreach (float[] credit in watcher.credits)
            {
                Assert.True(0f < credit[2]);
                Assert.Equal(Mathf.Min(credit[0] + credit[2], GameDB.TeamMaxEnergy), credit[1], 3);
            }
        }
    }
}
