using System;
using System.Linq;
using ProtoDefine.GameProtocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One expedition stage on the server stand-in: the expedition window and its prepare window
    /// start the stage, the battle scene's expedition stage fights it, the finish request ends it
    /// and the result window opens.
    /// </summary>
    public class ExpeditionTests : ManagerFixture
    {
        static void RunFrames(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); ++i)
            {
                EngineLoop.Frame();
                if (0 == i % 20)
                    System.Threading.Thread.Sleep(1);
            }
        }

        [Fact]
        public void ExpeditionStage_RunsFromItsWindowToTheFinishAndTheResult()
        {
            ulong[] heroes = server.seed.heroes.Take(3).Select(hero => hero.heroUid).ToArray();
            BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Expedition, 0, heroes);
            RunUntil(() => !BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Expedition, 0).IsEmpty());
            NetworkMgr.GetInstance().Request(new C2S_UserState());
            BattleHandle_Expedition handle = (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
            handle.battleControl.SetUser_AutoBattle(true);

            BattleFinishType finished = BattleFinishType.None;
            var opened = new System.Collections.Generic.List<WindowType>();
            Action<BattleFinishType> onFinish = type => finished = type;
            Action<WindowType> onOpen = type => opened.Add(type);
            BattleHandle.eventFinishBattle += onFinish;
            UIMgr.eventOpenWindow += onOpen;
            try
            {
                UIMgr.OpenWindow(WindowType.expedition);
                RunFrames(() => opened.Contains(WindowType.expedition), 300);
                UIMgr.OpenWindow(WindowType.expeditionPrepare);
                RunFrames(() => opened.Contains(WindowType.expeditionPrepare), 300);
                ExpeditionPrepareWindow prepare = UnityEngine.Object.FindObjectOfType<ExpeditionPrepareWindow>();
                handle.selectedSupplyID = (int)GDE_SupplyType.FirstAid;
                prepare.enterBattleButton.OnClickEnterBattle();

                RunFrames(() => null != BattleMgr.instance.GetCurrentStage() && BattleMgr.instance.GetCurrentStage().IsPlaying, 3000);
                BattleStage stage = BattleMgr.instance.GetCurrentStage();
                Assert.IsType<BattleStage_Expedition>(stage);
                Assert.NotEmpty(stage.GetActorList(ActorType.Player));
                Assert.NotEmpty(stage.GetActorList(ActorType.Enemy));

                RunFrames(() => BattleFinishType.None != finished, 60000);
                // the expedition's fields have no time limit: its fights end by a side falling
                Assert.True(BattleFinishType.Win == finished || BattleFinishType.Lose == finished);
                WindowType result = BattleFinishType.Win == finished ? WindowType.expeditionResult : WindowType.expeditionLose;
                RunFrames(() => opened.Contains(result), 600);
                Assert.Contains(result, opened);
            }
            finally
            {
                BattleHandle.eventFinishBattle -= onFinish;
                UIMgr.eventOpenWindow -= onOpen;
            }
        }
    }
}
