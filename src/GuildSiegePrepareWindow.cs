/*
 * Prepares a guild siege attack on one tower. It selects the siege map, lists my heroes and team,
 * and shows the enemy defender and their heroes from the static towerLog. The deploy button
 * switches between team select and formation mode. A click disables the button and sends the
 * change through BattleTeamMgr. OnChangedDeployTeam, subscribed while the window is open,
 * re-enables the button and updates the label, the team buttons and slot touch. towerLog is read
 * without a check on open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GuildSiegePrepareWindow : MainWindow 
{
    public static bool isFriendshipBattle;
    /// <summary>
    /// Read without a null check when the window opens, so it must be set before then.
    /// </summary>
    public static GWarTowerLog towerLog;

    public CombatPrepareActorList actorListUI;
    public GuildMemberUI enemyUI;
    public ActorDeploymentGroupUI actorGroupUI;
    public GuildSiegeTeamSelect teamGroup;
    public Animator animator;
    public EnterBattleButton enterBattleButton;
    public LocalizeString deployText;
    public GameObject[] deployTeamBtnArray;
    public int mapID = 1301;

    private Button _deployBtn;
    /// <summary>
    /// false while picking a team and true in formation mode; it changes only when the mode event
    /// arrives.
    /// </summary>
    private bool _isDeploy;

    #region OverrideMethod
    protected override WindowType GetWindowType()
    {
        return WindowType.guildSiegePrepare;
    }
    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.None;
    }
    protected override void InitWindow()
    {
        if (null != deployText)
        {
            // The deploy button is the parent of its label, so it is found through deployText.
            _deployBtn = deployText.transform.parent.GetComponent<Button>();
        }
        if (null != enterBattleButton)
        {
            enterBattleButton.Init(null, 1f, null);
        }
    }
    protected override IEnumerator OnProcess_Open()
    {
        // 점령전 맵이 현재 전투가 된다 (점령전 팀이 현재 팀)
        BattleHandle.SelectMap(mapID);
        if (null != actorListUI)
        {
            actorListUI.Init();
        }
        if (null != teamGroup)
        {
            teamGroup.Init();
            // Team slots start untouchable and become touchable only when the mode event reports
            // non-deploy mode.
            teamGroup.SetTouch(false);
        }
        if (null != enemyUI)
        {
            enemyUI.Init(towerLog.accountSerial, towerLog.profileHeroID, towerLog.level, towerLog.ninkName
                , 0, towerLog.grade, towerLog.score, true);
        }
        if (null != actorGroupUI)
        {
            actorGroupUI.Init(towerLog.heros);
        }
        // Removed again in OnProcess_Close, so the handler runs only while the window is open.
        BattleTeamMgr.eventChangedDeployTeam += OnChangedDeployTeam;
        yield return null;
    }
    protected override IEnumerator OnProcess_Close()
    {
        BattleTeamMgr.eventChangedDeployTeam -= OnChangedDeployTeam;
        yield return null;
    }
    #endregion

    public void OnClickDeployTeam()
    {
        if (null != animator)
        {
            animator.SetTrigger("PlayAni");
        }
        SetEnableDeployBtn(false);
        // The click asks for the opposite of the current mode. _isDeploy changes only when the
        // event comes back, and until then the button stays disabled, so a second click is
        // ignored.
        BattleTeamMgr.SendEvent_ChangedDeployTeam(!_isDeploy);
    }
    /// <summary>
    /// The formation mode the deploy button switched: the button is enabled again and the label,
    /// the team buttons and the slots follow the mode.
    /// </summary>
    private void OnChangedDeployTeam(bool _is_deploy)
    {
        _isDeploy = _is_deploy;
        SetDeployText();
        SetEnableDeployBtn(true);
        // The team buttons and slot touch are on only outside deploy mode.
        SetActiveDeployTeamBtn(!_is_deploy);
        if (null != teamGroup)
        {
            teamGroup.SetTouch(!_is_deploy);
        }
    }
    private void SetDeployText()
    {
        if (null != deployText)
        {
            // The label key follows _isDeploy, so it is refreshed on each mode event.
            string localeKey = _isDeploy ? "ui_hero_btn_quick_formation_c" : "team_registe";
            deployText.SetLocaleKey(localeKey);
        }
    }
    private void SetEnableDeployBtn(bool _is_enable)
    {
        if (null != _deployBtn)
        {
            _deployBtn.interactable = _is_enable;
        }
    }
    private void SetActiveDeployTeamBtn(bool _is_active)
    {
        if (null != deployTeamBtnArray && 0 < deployTeamBtnArray.Length)
        {
            for (int i = 0, i_max = deployTeamBtnArray.Length; i < i_max; ++i)
            {
                UIMgr.SetActive(deployTeamBtnArray[i], _is_active);
            }
        }
    }
}
