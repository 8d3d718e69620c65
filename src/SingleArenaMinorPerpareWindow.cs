/*
 * Preparation window for a minor-arena battle. An AnimatorControl keyed by AnimParam switches the
 * window among default, revenge, match and deploy-member states. Opening subscribes to hero-slot
 * taps and to BattleHandle_ArenaMinor's selected-match event, reloads the hero list and picks the
 * start state. That state is revenge when isRevengeMode is set and a record with a team loads;
 * otherwise it is default. A selected match fills the enemy panel and the mini info and moves to
 * the match state marked done. Closing unsubscribes and clears the enemy panel, and the close
 * button also resets the static mode flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using ProtoDefine;

public partial class SingleArenaMinorPerpareWindow : MainWindow
{
    /// <summary>
    /// The first four values are used as triggers and isDoneMatch as a bool, each passed to
    /// AnimatorControl cast to int.
    /// </summary>
    public enum AnimParam
    {
        defaultState = 0,
        revengeState = 1,
        matchState = 2,
        deployMemberState = 3,

        isDoneMatch = 4,
    }

    /// <summary>
    /// Seconds handed to the enter-battle button together with the sequence-start callback.
    /// </summary>
    public const float ENTER_BATTLE_SEQUENCE_TIME = 2.0f;

    /// <summary>
    /// Static and read by ArenaMinorPerpare_SelectedEnemy to block closing; OnClickCloseBtn resets
    /// both flags.
    /// </summary>
    public static bool isRevengeMode = false;
    public static bool isFriendshipBattle = false;

    public Animator anim;
    public CombatPrepare_ActorList actorList;
    public EnterBattleButton enterBattleButton;
    public BattleTeamCombatPower combatPower;
    public CombatPositionBonus positionBonus;

	/// <summary> 매칭 리스트 </summary>
    public ArenaMinorPerpare_MatchList matchList;
	/// <summary> 선택된 Enemy 정보 </summary>
    public ArenaMinorPerpare_SelectedEnemy selectedEnemyInfo;
	/// <summary> 매참 Minor 정보 </summary>
    public ArenaPrepare_MatchMiniInfo matchMiniInfo;
    public CombatLeaderSkillBonus combatLeaderSkillBonus;

    public GameObject TutorialGameObject;

    /// <summary>
    /// Looked up again on every open; every use checks it for null.
    /// </summary>
    private LobbyExtendArea_CombatPrepare _extendArea;
        
    private bool _isGotoLobby;
    private bool _isGotoActorWin;
    private bool _isEscape;

    private readonly AnimatorControl _aniControl = new AnimatorControl();

    protected override WindowType GetWindowType()
    {
        return WindowType.singleArenaMinorPrepare;
    }

    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.CombatPrepare;
    }

    protected override void InitWindow()
    {
        // Registers AnimParam with the animator control; later calls pass its values cast to int.
        _aniControl.Init(anim, null, typeof(AnimParam));

        if (null != enterBattleButton)
        {
            enterBattleButton.Init(OnEnterBattleSequenceStart, ENTER_BATTLE_SEQUENCE_TIME, _extendArea);
        }
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes, reloads the hero list and starts in the default,
    /// revenge or friendly state.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        _extendArea = FindObjectOfType<LobbyExtendArea_CombatPrepare>();
        TouchSlotUI.eventClick += OnTouchSlot;
        // Removed in OnProcess_Close. This event is what carries a chosen opponent into
        // SetMatchData and the match state.
        BattleHandle_ArenaMinor.eventSelectedMatchData += OnSelectedMatchData;

        if (null != actorList)
            actorList.ReloadActorDataList();

        // Runs after the hero list reload, and may fill the enemy panels from the stored record.
        ApplyDefaultState();

        yield return null;
    }

	protected override IEnumerator OnProcess_Close()
    {
        _isGotoLobby = false;
        _isGotoActorWin = false;
        _isEscape = false;

        // event unregist
        TouchSlotUI.eventClick -= OnTouchSlot;
        
        BattleHandle_ArenaMinor.eventSelectedMatchData -= OnSelectedMatchData;

        if (null != selectedEnemyInfo)
            selectedEnemyInfo.Clear();

        yield return null;
    }

    protected override void OnEscapeProcess()
    {
        OnClickCloseBtn();
    }

    public void OnClick_StartDeployMember()
    {
        ApplyDeployMemberState();
    }

    #region Animator Option
    /// <summary>
    /// Only the deploy state enables touches in the 3D area; the match and default states turn them
    /// off.
    /// </summary>
    public void ApplyDeployMemberState()
    {
        _aniControl.SetTrigger((int)AnimParam.deployMemberState);

        if (null != _extendArea)
            _extendArea.isTouch = true;
    }

    public void ApplyMatchState()
    {
        _aniControl.SetTrigger((int)AnimParam.matchState);

        if (null != _extendArea)
            _extendArea.isTouch = false;
    }

    public void ApplyMatchState( bool _is_done_match)
	{
		// The flag is set before the trigger fires, so the transition it starts can read the new
		// value.
		_aniControl.SetBool ((int)AnimParam.isDoneMatch, _is_done_match);
		ApplyMatchState ();
	}
    #endregion

    private void OnSelectedMatchData( ArenaMatchListData _match_data, BattleActorDataGroup _actor_group)
    {
        // Both the match entry and the team are required. If either is missing, an error is logged
        // in debug builds and the window returns to the match state with isDoneMatch false.
        if( null != _match_data && null != _actor_group)
        {
            SetMatchData(_match_data, _actor_group);
			ApplyMatchState(true);
        }
        else
        {
            if (Debug.isDebugBuild)
                Debug.LogError("invalid eventData");

            ApplyMatchState(false);
        }
    }

    private void SetMatchData(ArenaMatchListData _match_data, BattleActorDataGroup _actor_group)
    {
        if (null != selectedEnemyInfo)
            selectedEnemyInfo.Init(_match_data, _actor_group);

        if( null != matchMiniInfo)
            matchMiniInfo.Init(_match_data, _actor_group);
    }

    private void SetMatchData(ArenaRecordListData _record_data, BattleActorDataGroup _actor_group)
    {
        if (null != selectedEnemyInfo)
            selectedEnemyInfo.Init(_record_data, _actor_group);

        if (null != matchMiniInfo)
            matchMiniInfo.Init(_record_data, _actor_group);
    }

    private void OnEnterBattleSequenceStart()
    {
        if (null != _extendArea)
            _extendArea.OnEnterBattle();
    }
    
    private void ApplyDefaultState()
    {
        if (null != _extendArea)
            _extendArea.isTouch = false;

        // All state triggers are cleared first, so a trigger left pending from the last time the
        // window was open cannot fire with the new one.
        _aniControl.ResetTrigger((int)AnimParam.defaultState);
        _aniControl.ResetTrigger((int)AnimParam.revengeState);
        _aniControl.ResetTrigger((int)AnimParam.matchState);
        _aniControl.ResetTrigger((int)AnimParam.deployMemberState);
        
        // The record is loaded only when the revenge flag is set. If loading fails, the default
        // state is used while the flag stays set.
        if (isRevengeMode && LoadRecordMatchData())
        {
            _aniControl.SetBool((int)AnimParam.isDoneMatch, true);
            _aniControl.SetTrigger((int)AnimParam.revengeState);
        }
        else
        {
            _aniControl.SetBool((int)AnimParam.isDoneMatch, false);
            _aniControl.SetTrigger((int)AnimParam.defaultState);
        }
    }

    /// <summary>
    /// Reloads only the team's models in the 3D area, not the hero list.
    /// </summary>
    private void ReloadActorModel()
    {
        // Actor 모델만 다시 로드하자
        if (null != _extendArea)
            _extendArea.LoadBattltTeamActor();
    }


    public GameObject GetTutorialGameObject()
    {
        if (null != TutorialGameObject)
            return TutorialGameObject;

        return null;
    }

    void OnTouchSlot(TouchSlotUI _slot, PointerEventData _event_data)
    {
        // Records that the hero info window was opened from here before opening it.
        _isGotoActorWin = true;
        UIMgr.OpenWindow(WindowType.actorInfo);
    }

    /// <summary>
    /// 닫으면 복수, 친선전 표시도 끝난다.
    /// </summary>
    public void OnClickCloseBtn()
    {
        // Both static flags are reset before closing, so the next open starts in the default state
        // unless another caller sets them again.
        isRevengeMode = false;
        isFriendshipBattle = false;
        _isEscape = false;
        CloseWindow();
    }

    /// <summary>
    /// 복수할 기록과 그 상대 팀 (기록에서 고를 때 받아 둔 것). 없으면 false.
    /// </summary>
    bool LoadRecordMatchData()
    {
        BattleHandle_ArenaMinor handle = (BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor);
        // The record is looked up by the serial of the handle's selected match, and the enemy team
        // is group 0. A team with no valid actors counts as missing.
        ArenaRecordListData record = handle.FindMatchRecordData(handle.selectedMatchData.matchSerial);
        BattleActorDataGroup group = handle.GetEnemyActorGroup(0);
        if (null == record || null == group || 0 == group.validActorCount)
            return false;

        SetMatchData(record, group);
        return true;
    }

    /// <summary>
    /// 친선전 상대 (받아 둔 상대 계정과 팀). 없으면 false.
    /// </summary>
    bool LoadFriendshipBattleMatchData()
    {
        BattleHandle_ArenaMinor handle = (BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor);
        BattleUserAccountData account = handle.GetEnemyUserAccountData();
        BattleActorDataGroup group = handle.GetEnemyActorGroup(0);
        // An account id of 0 counts as no opponent.
        if (null == account || 0 == account.accountID || null == group)
            return false;

        // Builds a protocol match info from the account so the opponent can be shown through the
        // match-list overload of SetMatchData, like a listed opponent.
        ProtoDefine.GameProtocol.DefPVPMatchInfo info = new ProtoDefine.GameProtocol.DefPVPMatchInfo();
        info.enemyUid = account.accountID;
        info.nickname = account.nickName;
        info.heroId = account.profileActorID;
        info.level = account.accountLevel;
        info.grade = account.pvpGrade;
        info.score = account.pvpScore;
        SetMatchData(new ArenaMatchListData(info), group);
        return true;
    }
}
