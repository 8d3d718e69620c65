/*
 * Prepares a guild raid battle. Opening selects the current boss's map, resets the tabs, sets up
 * the team group with slot touch off, and fills the raid info and deploy label. The deploy button
 * toggles a mode: a click plays the animation, disables the button and sends the inverse of
 * _isDeploy. OnChangedDeployTeam stores the new mode, relabels and re-enables the button, and
 * shows the team buttons and slot touch only when not deploying. A tab click shows the matching
 * object and re-inits both actor lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GuildRaidPrepareWindow : MainWindow
{
    public CombatPrepareActorList actorListUI;
    public CombatPrepareGuildActorList guildActorListUI;
    public GuildRaidTeamSelect teamGroup;
    public Animator animator;
    public EnterBattleButton enterBattleButton;

    public LocalizeString deployText;
    public GameObject[] deployTeamBtnArray;

    // 탭버튼
    public ToggleGroupUI               tapToggleGroup;        // 토글사용       
    public List<GameObject>            toggleObject;          // 형태 변경

    // 길드레이드 관련 표현
    public Text remainCount;

    // 길드 보스 UI
    public GuildRaidBossInfoUI          raidUI ;

    /// <summary>
    /// Found on the parent of deployText, so the label must sit directly under the deploy button.
    /// Otherwise it stays null and SetEnableDeployBtn does nothing.
    /// </summary>
    private Button _deployBtn;            // 출전 버튼.
    /// <summary>
    /// False until the first OnChangedDeployTeam. It is not reset on close, so reopening shows the
    /// label of the last mode.
    /// </summary>
    private bool _isDeploy;               // 출전 여부.

    protected override WindowType GetWindowType()
    {
        return WindowType.guildRaidPrepare;
    }

    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.None;
    }

    protected override void InitWindow()
    {
        if (null != deployText)
        {
            _deployBtn = deployText.transform.parent.GetComponent<Button>();
        }

        if (null != enterBattleButton)
            enterBattleButton.Init(null, 1f, null);
    }

    /// <summary>
    /// The current boss's map becomes the battle to enter; the team and lists are built before the
    /// handlers that OnProcess_Close removes are added.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        // Dereferences curBossInfo, so the manager must hold a current boss when the window opens.
        BattleHandle.SelectMap(GuildRaidMgr.Instance.curBossInfo.mapId);

        ToggleInit();
        OnChangeToggle(0);

        if (null != teamGroup)
        {
            teamGroup.Init();
            // Slots start untouchable and become touchable only when OnChangedDeployTeam reports
            // deploy off.
            teamGroup.SetTouch(false);
        }

        UpdateGuildRaidInfo();
        SetDeployText();

        BattleTeamMgr.eventChangedDeployTeam += OnChangedDeployTeam;
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        GuildRaidMgr.eventUpdateGuildRaidInfo += UpdateGuildRaidInfo;
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        BattleTeamMgr.eventChangedDeployTeam -= OnChangedDeployTeam;
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        GuildRaidMgr.eventUpdateGuildRaidInfo -= UpdateGuildRaidInfo;

        yield return null;
    }

    public void OnClickDeployTeam()
    {
        if (null != animator)
            animator.SetTrigger("PlayAni");

        SetEnableDeployBtn(false);
        // The button stays disabled until OnChangedDeployTeam runs and re-enables it.
        BattleTeamMgr.SendEvent_ChangedDeployTeam(!_isDeploy);
    }

    void UpdateGuildRaidInfo()
    {
        if (null != raidUI)
            raidUI.Init();

        if (null != remainCount)
            remainCount.text = GuildRaidMgr.Instance.remainCount.ToString();
    }

    /// <summary>
    /// The formation mode the deploy button switched: the button is enabled again and the label,
    /// the team buttons and the slots follow the mode.
    /// </summary>
    void OnChangedDeployTeam(bool _is_deploy)
    {
        _isDeploy = _is_deploy;
        SetDeployText();
        SetEnableDeployBtn(true);
        SetActiveDeployTeamBtn(!_is_deploy);

        if (null != teamGroup)
            teamGroup.SetTouch(!_is_deploy);
    }

    void SetDeployText()
    {
        if (null != deployText)
        {
            // Deploy on shows the quick-formation key; off shows the team-register key.
            var strKey = (_isDeploy == true ? "ui_hero_btn_quick_formation_c" : "team_registe");
            deployText.SetLocaleKey(strKey);
        }
    }

    void SetEnableDeployBtn(bool _is_enable)
    {
        if (null != _deployBtn)
        {
            _deployBtn.interactable = _is_enable;
        }
    }

    void SetActiveDeployTeamBtn(bool _is_active)
    {
        if (null != deployTeamBtnArray)
        {
            if (0 < deployTeamBtnArray.Length)
            {
                for (int i = 0, imax = deployTeamBtnArray.Length; i < imax; ++i)
                {
                    UIMgr.SetActive(deployTeamBtnArray[i], _is_active);                    
                }
            }
        }
    }

    #region 탭버튼


    //============================================================
    //Tap버튼 초기화
    //============================================================
    void ToggleInit()
    {
        if (null != tapToggleGroup)
        {
            tapToggleGroup.SetDefaultToggleIndex(0);
        }
    }

    //============================================================
    //Tap버튼 체인지
    //============================================================
    void OnClickToggle(int _preIndex, int _curIndex, ToggleGroupUI _groupUI)
    {
        // Any non-null group passes. A click from another ToggleGroupUI switches these tabs
        // whenever its index is within toggleObject.
        if (null == _groupUI)
        {
            return;
        }
        if (_curIndex < toggleObject.Count)
        {
            OnChangeToggle(_curIndex);
        }
    }

    void OnChangeToggle(int _index)
    {
        if (null != toggleObject)
        {
            if (toggleObject.Count > _index)
            {
                // i holds the count and j walks the objects, so only the object at _index stays
                // active.
                for (int i = toggleObject.Count, j = 0; j < i; ++j)
                {
                    UIMgr.SetActive(toggleObject[j], _index == j);
                }

                // Both actor lists are rebuilt on every tab change, including the one made on
                // open.
                if (null != actorListUI)
                    actorListUI.Init();

                if (null != guildActorListUI)
                    guildActorListUI.Init();
            }
        }
    }

    #endregion
}
