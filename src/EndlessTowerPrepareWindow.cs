/*
 * Team preparation screen shown before an endless tower battle. _isDeploy says whether the team is
 * being edited: it is reset on open and otherwise set from BattleTeamMgr's deploy event. Leaving,
 * or opening hero info, asks about saving first only while editing. Closing with edits sets
 * _isEscape and requests a save, and the window closes when the team-member change event returns.
 * When the battle start arrives, it waits the fixed effect time and then tells the lobby area to
 * enter battle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public partial class EndlessTowerPrepareWindow : MainWindow {

    public const float ENTER_BATTLE_EFFECT_FIXED_TIME   = 1.3f; // * 연출 시간 고정 1.3초
    public const float ENTER_BATTLE_DELAY_TIME          = 2f; // * 전투 진입 딜레이 1.3초 재생 + 0.7초 = 2초

    public MapAddInfo                   mapInfo;
    public CombatStartGroup             combatStart;

    public Animator                     animator;
    public Text                         buttonText;
    public GameObject                   btnEffect;
    public EnemyTeamUI                  enemyTeamSlotGroup;
    public CombatPrepareFriendList      combatfriendListUI;
    public CombatPrepareActorList       actorListUI;
    public TeamSelectToggle             toggleGroup;

    public CombatLeaderSkillBonus       combatLeaderSkillBonus; // * 팀장 스킬 보너스 리스트
    public EnterBattleButton            enterBattleButton;

    private int     _curScenarioID      = 0;
    private bool    _isDeploy;
    private bool    _isSaveDeploy;

    private string  _selectTeam;
    private string  _completeTeam;

    private bool    _isGotoLobby        = false;
    private bool    _isEscape           = false;

    private LobbyExtendArea_CombatPrepare _extendArea = null;

    protected override WindowType GetWindowType() {
        return WindowType.endlessTowerPrepare;
    }

    /// <summary>
    /// These events are reached through their type names and outlive this window, so OnDisable
    /// removes every handler added here.
    /// </summary>
    void OnEnable() {
        TouchSlotUI.eventClick  += OnTouchSlot;
        BattleTeamMgr.eventChangedDeployTeam    += OnChangedDeployTeam;
        BattleTeamMgr.eventChangedBattleTeamMember  += OnChangedBattleTeamMember;
        BattleTeamMgr.eventChangedBattleTeamIndex   += OnChangedBattleTeamIndex;
        BattleHandle.eventRecvStartBattle           += OnRecvStartBattle;
    }

    void OnDisable() {
        TouchSlotUI.eventClick  -= OnTouchSlot;
        BattleTeamMgr.eventChangedDeployTeam    -= OnChangedDeployTeam;
        BattleTeamMgr.eventChangedBattleTeamMember  -= OnChangedBattleTeamMember;
        BattleTeamMgr.eventChangedBattleTeamIndex   -= OnChangedBattleTeamIndex;
        BattleHandle.eventRecvStartBattle           -= OnRecvStartBattle;
    }

    protected override void InitWindow() {
        _selectTeam     = LocalizeMgr.GetLocalizeString("ui_lobby_btn_foramtion");
        _completeTeam   = LocalizeMgr.GetLocalizeString("ui_hero_btn_quick_formation_c");
        if(null != enterBattleButton) {
            enterBattleButton.Init(EndlessTowerDataMgr.Instance.StartPrepareAni, ENTER_BATTLE_DELAY_TIME, _extendArea);
        }
    }

    /// <summary>
    /// Opens with the deploy unchanged: the select-team text and the button effect of the team.
    /// </summary>
    protected override IEnumerator OnProcess_Open() {
        // Found on every open; each later use null-checks it, so the window still runs without a
        // lobby area.
        _extendArea = FindObjectOfType<LobbyExtendArea_CombatPrepare>();
        // Each open starts out of edit mode with the select-team label.
        _isDeploy = false;
        SetButtonText(_isDeploy);
        SetActiveBtnEffect();
        UIMgr.SetActive(combatfriendListUI, true);
        if(null != actorListUI) { actorListUI.Init(); }
        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        if(null != _extendArea) { _extendArea.ClearLobbyActor(); }

		UIMgr.SetActive(btnEffect, false);

        // Clearing the pending-exit flags keeps a late team-member event from closing or leaving
        // during the next open.
        _isGotoLobby    = false;
        _isEscape       = false;

		yield return null;
	}

	protected override void OnEscapeProcess() {
		OnClickCloseBtn();
	}

    public override LobbyViewType GetLobbyViewType() {
        return LobbyViewType.CombatPrepare;
    }

    /// <summary>
    /// Only requests the toggle; _isDeploy and the label change when OnChangedDeployTeam receives
    /// the event.
    /// </summary>
    public void OnClickDeployTeam() {
        if(null != animator) {
            animator.SetTrigger("PlayAni");
        }
        BattleTeamMgr.SendEvent_ChangedDeployTeam(!_isDeploy);
    }

    public void OnClickActorInfoWindow() {
        // Ignored while the lobby area is still loading asynchronously.
        if(null != _extendArea && _extendArea.IsAsyncLoading()) { return; }
        
        // * true:덱구성 변경 상태, false:변경사항 없이 출전
        if(_isDeploy) {
            // * 변경된 덱 저장 메시지창
            ShowMessageHeroSave(MsgboxNotify_OpenActorInfo);
        }
        else {
            // * 출전 영웅 정보 창
            OpenWinActorInfo();
        }
    }

    #region === Combat Start
    void OnRecvStartBattle() {
        StartCoroutine(OnProcess_EnterBattle());
    }

    /// <summary>
    /// Waits the fixed 1.3 s effect time before the lobby area switches to battle.
    /// </summary>
    private IEnumerator OnProcess_EnterBattle() {
        yield return new WaitForSeconds(ENTER_BATTLE_EFFECT_FIXED_TIME);

		if(null != _extendArea) { _extendArea.OnEnterBattle(); }
	}
    #endregion

    private void SetButtonText(bool _is_Deploy) {
        if(null != buttonText) {
            buttonText.text = _is_Deploy ? _completeTeam : _selectTeam;
        }
    }

    private void OnEscapeProcess_ActorList() {
        OnClickCloseBtn();
    }

    /// <summary>
    /// Besides refreshing the effect, this event acts as the save response. A pending lobby return
    /// is handled before a pending close, and each clears its own flag.
    /// </summary>
    private void OnChangedBattleTeamMember(BattleTeamType _team_type) {
        SetActiveBtnEffect();
        if(_isGotoLobby) {
            GotoLobby();
        }
        else if(_isEscape) {
            CloseRoot();
        }
    }

    private void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _index = 0) {
        SetActiveBtnEffect();
    }

    // 팀 편성 저장 확인 메세지
    private const int MSG_HERO_SAVE = 602;

    /// <summary>
    /// 팀이 편성되어 있을 때만 확인 버튼 이펙트를 보여준다.
    /// </summary>
    void SetActiveBtnEffect() {
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        UIMgr.SetActive(btnEffect, null != team && false == team.IsEmpty());
    }

    /// <summary>
    /// 편성 중이면 저장 여부를 묻고, 팀 저장 결과(OnChangedBattleTeamMember)에서 창을 닫는다.
    /// </summary>
    public void OnClickCloseBtn() {
        // _isEscape is set before the message box so the save response in
        // OnChangedBattleTeamMember knows to close.
        if(_isDeploy) {
            _isEscape = true;
            ShowMessageHeroSave(MsgboxNotify_Close);
        }
        else {
            CloseRoot();
        }
    }

    /// <summary>
    /// Clears _isEscape first so a later team-member event does not close the window again.
    /// </summary>
    void CloseRoot() {
        _isEscape = false;
        CloseWindow();
    }

    void GotoLobby() {
        _isGotoLobby = false;
        CloseWindow();
    }

    void ShowMessageHeroSave(System.Action<bool> _result_func) {
        Helper_MsgBox.ShowAsk(MSG_HERO_SAVE, _result_func, true);
    }

    /// <summary>
    /// Edit mode ends either way. On cancel the window closes at once without saving.
    /// </summary>
    void MsgboxNotify_Close(bool _is_ok) {
        BattleTeamMgr.SendEvent_ChangedDeployTeam(false);
        if(false == _is_ok) {
            CloseRoot();
        }
        else {
            // 팀을 저장하고, 저장 응답(OnChangedBattleTeamMember)에서 창을 닫는다
            BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
            BattleTeamMgr.Instance.TrySaveBattleTeam(team.teamType, team.teamIndex, team.actorSerialArray);
        }
    }

    /// <summary>
    /// Cancel keeps the window in edit mode and opens nothing; OK opens hero info without saving
    /// here.
    /// </summary>
    void MsgboxNotify_OpenActorInfo(bool _is_ok) {
        if(_is_ok) {
            OpenWinActorInfo();
        }
    }

    void OpenWinActorInfo() {
        UIMgr.OpenWindow(WindowType.actorInfo);
    }

    /// <summary>
    /// Apart from the reset in OnProcess_Open, this is the one place _isDeploy gets a new value.
    /// </summary>
    void OnChangedDeployTeam(bool _is_deploy) {
        _isDeploy = _is_deploy;
        SetButtonText(_is_deploy);
    }

    void OnTouchSlot(TouchSlotUI _slot, PointerEventData _event_data) {
        // 팀 슬롯만 영웅 정보를 연다; 목록의 카드는 끌어서 팀에 넣는다
        if(GameSlotType.ActorCardSlot == _slot.touchSlotType) { OnClickActorInfoWindow(); }
    }
}
