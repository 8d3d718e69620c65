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
