using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using GDS_ClientDefine;




/// <summary>
/// 전투준비 Main Window
/// </summary>
public partial class CombatPrepareWindow : MainWindow
{
    public const float ENTER_BATTLE_EFFECT_FIXED_TIME = 1.3f;
    public const float ENTER_BATTLE_DELAY_TIME = 2.0f;
    // 팀 편성 저장 확인 메세지
    private const int MSG_HERO_SAVE = 602;

    // 2022.1.13[13:28] 노멀 -> 일반맵으로 네이밍 수정
    // 2022.1.25[14:25] 노멀 -> 내부 완료
    public MapAddInfo mapInfo;                     // 일반맵 - 시나리오/5성 이상전용(보물상자제외, 시나리오중 보물 있다), 일일던전, 스페셜던전(최번개 빛감시탑)
    public CombatStartGroup combatStart;                 // combat start group(1. 그룹/일일 2.던전명 3.개방시각정보 4.입장권-보상량 4.입장권-필요량 5.입장권-소유량 6.전투 시작 버튼)

    public Animator animator;                               // 팀편성/취소 버튼 Animator
    public Text buttonText;                                     // 팀편성/취소 버튼 Text
    
    // [2021.11.21] 스킬, 소환석 슬롯 그룹(적군) -> EnemyTeamSlotGroup.cs로 변경(적군 슬롯을 Type별로 보여주기 때문에 확장성에 용이하도록 분할)
    public EnemyTeamUI enemyTeamSlotGroup;                // 2021.11.21 변경

    public GameObject btnEffect;                        // 확인버튼은 활성화될때 이펙트 play

    // 2022.1.13[13:33] 일일2 던전 휴련소 Group으로 분할.
    // 2022.1.25[14:30] 일일2 던전 -> 내부 완료

    public CombatPrepareSubGroup subGroupUI;
    public CombatPrepareActorList actorListUI;
    
    public TeamSelectToggle toggleGroup;                // 팀 선택
    public CombatLeaderSkillBonus combatLeaderSkillBonus;   // 리더스킬 정보
    public EnterBattleButton enterBattleButton;

    // 씬 및 전투 요청에 필요한 데이터
    // mapAddInfo == null : 일반맵 개인 소유 정보에 따른 시나리오 번호
    // mapAddInfo != null : 이미 클릭시 셋팅됨.
    // 맵 ID는 Client/ Server간 동기화 하도록 처리.
    private int _curScenarioID;

    // [2021.7.14] Add, 편성, 취소 버튼 클릭에 따른 문구 스트링, Text 내용으로 인한 UI 사이징 달라짐을 방지하기 위해 Visibility 의 속성 변경으로 편성중 텍스트 미리보여줌.
    private bool _isDeploy;
    private bool _isSaveDeploy;
    private string _selectTeam;
    private string _completeTeam;

    // if : Lobby로 넘어가는 경우 처리
    private bool _isGotoLobby;
    // else if : 전투 준비창을 닫는 경우 처리
    // 2022.02.20 로비 재등장하도록 수정
    private bool _isEscape;

    private LobbyExtendArea_CombatPrepare _extendArea;


    protected override WindowType GetWindowType()
    {
        return WindowType.combatPrepare;
    }

    protected override void InitWindow()
    {
        this._selectTeam = this.buttonText != null ? this.buttonText.text : string.Empty;
        this._completeTeam = this._selectTeam;
    }

    /// <summary>
    /// 로비의 전투 준비 영역과 전투 시작 버튼을 연결하고, 팀 편성 상태를 초기화한다
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        this._extendArea = FindObjectOfType<LobbyExtendArea_CombatPrepare>();
        // 편성 중에 전투로 들어갔으면 팀 탭(TeamSelectToggle)도 편성 중으로 남아 있다: 모두에게 편성 해제를 알린다
        BattleTeamMgr.SendEvent_ChangedDeployTeam(false);
        this._isGotoLobby = false;
        this._isEscape = false;

        if (null != this.enterBattleButton)
        {
            this.enterBattleButton.Init(null, ENTER_BATTLE_DELAY_TIME, this._extendArea);
        }

        SetButtonText(false);
        SetActiveBtnEffect();
        if (null != this.actorListUI)
        {
            this.actorListUI.Init();
        }
        if (null != this.subGroupUI)
        {
            this.subGroupUI.OpenFriendList();
        }
        yield return null;
    }

    /// <summary>
    /// 전투 시작 응답 후 로비 캐릭터가 출발하기까지의 지연 시간
    /// </summary>
    float GetDelayTime()
    {
        return ENTER_BATTLE_EFFECT_FIXED_TIME;
    }

    /// <summary>
    /// 팀이 편성되어 있을 때만 확인 버튼 이펙트를 보여준다
    /// </summary>
    void SetActiveBtnEffect()
    {
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        UIMgr.SetActive(this.btnEffect, null != team && false == team.IsEmpty());
    }

    public void OnClickCloseBtn()
    {
        // 편성 중이면 저장 여부를 묻고, 팀 저장 결과(OnChangedBattleTeamMember)에서 창을 닫는다
        if (true == this._isDeploy)
        {
            this._isEscape = true;
            ShowMessageHeroSave(MsgboxNotify_Close);
        }
        else
        {
            CloseRoot();
        }
    }

    void CloseRoot()
    {
        this._isEscape = false;
        CloseWindow();
    }

    void GotoLobby()
    {
        this._isGotoLobby = false;
        CloseWindow();
    }

    void ShowMessageHeroSave(System.Action<bool> _result_func)
    {
        Helper_MsgBox.ShowAsk(MSG_HERO_SAVE, _result_func, true);
    }

    void MsgboxNotify_Close(bool _is_ok)
    {
        BattleTeamMgr.SendEvent_ChangedDeployTeam(false);
        if (false == _is_ok)
        {
            this._isEscape = false;
            CloseRoot();
        }
        else
        {
            // 팀을 저장하고, 저장 응답(OnChangedBattleTeamMember)에서 창을 닫는다
            BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
            BattleTeamMgr.Instance.TrySaveBattleTeam(team.teamType, team.teamIndex, team.actorSerialArray);
        }
    }

    void MsgboxNotify_OpenActorInfo(bool _is_ok)
    {
        if (true == _is_ok)
        {
            OpenWinActorInfo();
        }
    }

    void OpenWinActorInfo()
    {
        UIMgr.OpenWindow(WindowType.actorInfo);
    }

    void OnChangedDeployTeam(bool _is_deploy)
    {
        this._isDeploy = _is_deploy;
        SetButtonText(_is_deploy);
    }

    /// <summary>
    /// 팀 슬롯을 누르면 영웅 정보 창을 연다 (편성 중에는 먼저 저장 여부를 묻는다); 영웅 목록의 카드는 끌어서 팀에 넣는다
    /// </summary>
    void OnTouchSlot(TouchSlotUI _slot, PointerEventData _event_data)
    {
        if (GameSlotType.ActorCardSlot == _slot.touchSlotType)
            OnClickActorInfoWindow();
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable; keep the two lists matched so a disabled
    /// window never receives team or battle events.
    /// </summary>
    void OnEnable()
    {
        // 1.팀 슬롯 클릭 이벤트
        TouchSlotUI.eventClick += OnTouchSlot;
        // 2.배틀팀 저장/해제 후 팀버튼 Update
        BattleTeamMgr.eventChangedDeployTeam += OnChangedDeployTeam;
        // 3. 팀버튼, TeamList UI 갱신
        BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
        // [2021.11.21] 그룹단위에서 동일하게 변경: TeamList UI 갱신, Event 추가
        BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
        BattleHandle.eventRecvStartBattle += OnRecvStartBattle;
    }

    void OnDisable()
    {
        TouchSlotUI.eventClick -= OnTouchSlot;
        BattleTeamMgr.eventChangedDeployTeam -= OnChangedDeployTeam;
        BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
        BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
        BattleHandle.eventRecvStartBattle -= OnRecvStartBattle;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // 2022.02.20 로비 재등장하도록 수정.
        // lobby의 엑터 정리는 필수.
        if (null != this._extendArea)
        {
            this._extendArea.ClearLobbyActor();
        }
        
        UIMgr.SetActive(this.btnEffect, false);

        // if : Lobby로 넘어가는 경우 처리
        this._isGotoLobby = false;
        // else if : 전투 준비창을 닫는 경우 처리
        // 2022.02.20 로비 재등장하도록 수정
        this._isEscape = false;
        yield return null;
    }

    // [2022. 8. 4] redmine 30908 > Esc 누르면 출격준비화면이 꺼져야 함.
    protected override void OnEscapeProcess()
    {
        this.OnClickCloseBtn();
    }

    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.CombatPrepare;
    }

    public void OnClickDeployTeam()
    {
        if (null != this.animator)
            this.animator.SetTrigger("PlayAni");
        BattleTeamMgr.SendEvent_ChangedDeployTeam(!this._isDeploy);
    }

    public void OnClickActorInfoWindow()
    {
        // 2021.7.14 ADD 모델링 로딩중과 팀편성중일 때 정보창 오픈 막음
        if (null != this._extendArea && true == this._extendArea.IsAsyncLoading())
            return;

        // While a team is being deployed the player must first answer the save prompt before the
        // info window opens.
        if (true == this._isDeploy)
        {
            ShowMessageHeroSave(MsgboxNotify_OpenActorInfo);
        }
        else
        {
            OpenWinActorInfo();
        }
    }

    void OnRecvStartBattle()
    {
        StartCoroutine(OnProcess_EnterBattle());
    }
    
    IEnumerator OnProcess_EnterBattle()
    {
        // 2022.2.1 요구사항 구체화 - 버튼 클릭 지연되도록 변경.
        yield return new WaitForSeconds(GetDelayTime());

        if (null != this._extendArea)
        {
            this._extendArea.OnEnterBattle();
        }
    }

    void SetButtonText(bool _is_Deploy)
    {
        if (null != this.buttonText)
        {
            // _completeTeam is shown while deploying and _selectTeam otherwise.
            this.buttonText.text = true == _is_Deploy ?
                this._completeTeam : this._selectTeam;
        }
    }

    #region # ESC 처리
    // 전투 준비창이 visible일 때, esc키 처리
    // 동일 함수 Open, Close 등록 방지.
    void OnEscapeProcess_ActorList()
    {
        this.OnClickCloseBtn();
    }
    #endregion // # ESC 처리

	#region # 편성, 취소 이벤트 Notify Receiver

    void OnChangedBattleTeamMember(BattleTeamType _team_type)
    {
        this.SetActiveBtnEffect();
        
        // A team-member change is where a pending exit is finished: going to the lobby takes
        // priority over closing the window.
        if (true == this._isGotoLobby)
        {
            this.GotoLobby();
        }
        // 2022.02.20 로비 재등장하도록 수정.
        else if(true == this._isEscape)
        {
            this.CloseRoot();
        }
    }

    void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _index = 0)
    {
        this.SetActiveBtnEffect();
    }
	#endregion
}
