using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GDS_ClientDefine;

namespace Game.Tests
{
    /// <summary>
    /// Values a window takes from what opened it: the lobby's combat prepare area.
    /// </summary>
    public class PrepareWindowTests : ManagerFixture
    {
        [Fact]
        public void CombatPrepare_TeamTabsTakeTouchesAfterABattleEnteredWhileDeploying()
        {
            // from the lobby: a team formed in the scenario prepare window (its deploy button on) and entered
            BattleTests.EnterScenarioBattle(1, false);

            // the battle lost and left by the lose window's lobby button
            foreach (Actor hero in BattleMgr.instance.GetCurrentStage().GetActorList(ActorType.Player).ToArray())
                hero.actorStatus.AddDamage(HitType.Normal, hero.actorStatus.GetMaxHP());
            CombatLoseWindow lose = null;
            RunUntil(() => null != (lose = Object.FindObjectOfType<CombatLoseWindow>()) && lose.isVisible);
            Touch(lose, "Lobby");
            RunUntil(() => null == BattleMgr.instance.GetCurrentStage() && null != GameObject.Find(SceneNameConst.LOBBY));

            // the next prepare window's second team tab makes the second team current
            CombatPrepareWindow prepare = BattleTests.OpenScenarioPrepare(0);
            Touch(prepare, "Tabs/2");
            Assert.Equal(1, BattleTeamMgr.Instance.currentTeamIndex);
        }

        [Fact]
        public void LobbyBattleTeam_TakesTouchesOnTheLobbyTeamWhileOpen()
        {
            EnterLobby();
            Touch(Object.FindObjectOfType<LobbyUI>(), "Team");
            // the team window's lobby view shows the lobby's combat prepare area
            LobbyExtendArea_CombatPrepare area = Object.FindObjectOfType<LobbyExtendArea_CombatPrepare>();
            RunUntil(() => area.isTouch);
            // a message box over the team holds the touches until it closes
            Helper_MsgBox.ShowAsk(602, _ => { }, true);
            RunUntil(() => !area.isTouch);
            MessageBox.Instance.OnClick_Ok();
            RunUntil(() => area.isTouch);
            Touch(UIMgr.Instance.GetMainWindow(WindowType.lobbyBattleTeam), "Close");
            RunUntil(() => !area.isTouch);
        }
    }
}
