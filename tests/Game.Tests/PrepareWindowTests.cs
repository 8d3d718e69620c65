using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GDS_ClientDefine;

namespace Game.Tests
{
    /// <summary>
    /// Values a window takes from what opened it: the selected hero of the hero community,
    /// the lobby's combat prepare area.
    /// </summary>
    public class PrepareWindowTests : ManagerFixture
    {
        [Fact]
        public void Assessment_CommentIsWrittenForTheSelectedHero()
        {
            ActorData archer = ActorDataMgr.Instance.GetActorData(1002);
            ActorDataMgr.Instance.SelectActorData(archer);
            Actorassessment window = (Actorassessment)UIMgr.OpenSubWindow(SubWindowType.assessment);
            EngineLoop.Frame();

            window.toggle_Visiuable.isOn = true;
            window.Text_Comment.text = "fast";
            window.OnClick_WriteAble();
            RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());

            ProtoDefine.GameProtocol.DefHeroCommunityComment comment = server.seed.comments.Find(c => "fast" == c.comments);
            Assert.Equal(archer.actorID, comment.bundleId);
            Assert.True(comment.visibility);
            UIMgr.CloseSubWindow(SubWindowType.assessment);
        }

        [Fact]
        public void LobbyBattleTeam_TakesTouchesOnTheLobbyTeamWhileOpen()
        {
            LobbyExtendArea_CombatPrepare area = new GameObject("combatPrepare").AddComponent<LobbyExtendArea_CombatPrepare>();
            // extend areas start hidden; the lobby view shows it
            EngineLoop.Frame();
            area.gameObject.SetActive(true);
            area.Init();

            UIMgr.OpenWindow(WindowType.lobbyBattleTeam);
            RunUntil(() => area.isTouch);
            // a message box over the team holds the touches until it closes
            Helper_MsgBox.ShowAsk(602, _ => { }, true);
            RunUntil(() => !area.isTouch);
            MessageBox.Instance.OnClick_Ok();
            RunUntil(() => area.isTouch);
            UIMgr.CloseWindow(WindowType.lobbyBattleTeam);
            RunUntil(() => !area.isTouch);
            Object.Destroy(area.gameObject);
        }
    }
}
