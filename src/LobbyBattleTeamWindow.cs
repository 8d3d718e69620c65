using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GDS_ClientDefine;

public partial class LobbyBattleTeamWindow : MainWindow
{
    public  BattleTeamCombatPower teamCombatPower;
    public  GameObject            btnEffect;
    public  CombatPrepareActorList actorListUI;
    public  TeamSelectToggle toggleGroup;
    public  CombatPositionBonus positionBonus;
    public  CombatLeaderSkillBonus combatLeaderSkillBonus;
    private LobbyExtendArea_CombatPrepare _extendArea;

    private bool _isCloseAll = false;
    private bool _isEscape = false;

    protected override WindowType GetWindowType()
    {
        return WindowType.lobbyBattleTeam;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        // The lobby's combat prepare area, when present, is flagged deployed while this window is
        // open and cleared of lobby actors on close.
        _extendArea = FindObjectOfType<LobbyExtendArea_CombatPrepare>();
        if (null != _extendArea)
        {
            _extendArea.isDeploy = true;
        }
        // The lobby team is the normal team; a mode's map chosen before made that mode's team current.
        if (BattleTeamType.Normal != BattleTeamMgr.Instance.currentTeamType)
            BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamType.Normal, 0);
        if (null != actorListUI)
        {
            actorListUI.Init();
        }
        // Every handler added here is removed in OnProcess_Close, and the two lists must stay
        // paired to avoid double calls after reopening.
        TouchSlotUI.eventClick                 += OnTouchSlot;
        BattleTeamMgr.eventChangedBattleTeamMember     += OnChangedBattleTeamMember;
        BattleTeamMgr.eventChangedBattleTeamIndex      += OnChangedBattleTeamIndex;

        yield return null;
    }


    protected override IEnumerator OnProcess_Close()
    {
        if(null != _extendArea)
        {
            _extendArea.isDeploy = false;
            _extendArea.ClearLobbyActor();
        }
        TouchSlotUI.eventClick                 -= OnTouchSlot;
        BattleTeamMgr.eventChangedBattleTeamMember     -= OnChangedBattleTeamMember;
        BattleTeamMgr.eventChangedBattleTeamIndex      -= OnChangedBattleTeamIndex;
        yield return null;
    }


    public  override LobbyViewType GetLobbyViewType() { return LobbyViewType.CombatPrepare; }

    /// <summary>
    /// A team slot opens the hero info window.
    /// </summary>
    private void OnTouchSlot(TouchSlotUI _slot, PointerEventData _event_data)
    {
        UIMgr.OpenWindow(WindowType.actorInfo);
    }

    /// <summary>
    /// After a team change the window closes when an escape was waiting for it.
    /// </summary>
    private void OnChangedBattleTeamMember(BattleTeamType _team_type)
    {
        SetActiveBtnEffect();

        if (_isEscape)
        {
            _isEscape = false;
            CloseWindow();
        }
    }

    /// <summary>
    /// The confirm button effect shows only while the team has a member.
    /// </summary>
    private void SetActiveBtnEffect()
    {
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        UIMgr.SetActive(btnEffect, null != team && false == team.IsEmpty());
    }

    private void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _index = 0)
    {
        SetActiveBtnEffect();
    }

    /// <summary>
    /// True for special, hero, event hero, daily and unknown map types; every other type returns
    /// false.
    /// </summary>
    bool IsNomalMapType( GDE_MapType _map_type )
    {
        return ( GDE_MapType.SpecialDungeon == _map_type || GDE_MapType.HeroDungeon == _map_type || GDE_MapType.Event_HeroDungeon == _map_type || GDE_MapType.None == _map_type || GDE_MapType.Daily == _map_type );
    }
}
