/*
 * Shows one of three entry-cost panels for the current map and runs the hand-off into battle.
 * OnEnable picks the panel and subscribes to the battle-start and endless-tower prepare-animation
 * events, and OnDisable unsubscribes and resets the chosen type. A click plays the panel's effect
 * and asks the battle handle to start. When either event arrives, the start callback from Init
 * runs, the coroutine waits the set time, then DoStartBattle is called. If Init has not run, the
 * callback is null and is skipped, and the wait uses the 2-second default.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class EnterBattleButton : MonoBehaviour
{
    public EnterBattleUI_Normal normalTypeObj;
    public EnterBattleUI_Ticket ticketTypeObj;
    public EnterBattleUI_Ticket_2 ticketTypeObj_2;

    /// <summary>
    /// Type of the panel now shown. SetEnterBattleUI rebuilds only when the requested type differs
    /// from this.
    /// </summary>
    EnterBattleBtnType _curBtnType;

    Action _eventEnterBattleSequenceStart;

    /// <summary>
    /// Seconds waited between the start callback and DoStartBattle. Init overwrites this default.
    /// </summary>
    float _enterBattleSequenceTime = 2.0f;

    LobbyExtendArea_CombatPrepare CombatPrepare;

    public void Init(Action _sequence_start_func, float _sequence_time, LobbyExtendArea_CombatPrepare combatprepare)
    {
        CombatPrepare = combatprepare;
        _eventEnterBattleSequenceStart = _sequence_start_func;
        _enterBattleSequenceTime = _sequence_time;
    }

    void OnEnable()
    {
        Reflash();
        BattleHandle.eventRecvStartBattle += OnEvent_StartBattle;
        EndlessTowerDataMgr.eventEndPrepareAni += OnEndPrepareAni;
    }

    void OnDisable()
    {
        BattleHandle.eventRecvStartBattle -= OnEvent_StartBattle;
        EndlessTowerDataMgr.eventEndPrepareAni -= OnEndPrepareAni;

        // Resetting to None makes the next OnEnable's Reflash see a change, so the panel is
        // re-shown and re-initialised even when the map type is unchanged.
        _curBtnType = EnterBattleBtnType.None;
    }

    /// <summary>
    /// The end of the endless-tower prepare animation leads into the same entry sequence as a
    /// start-battle event.
    /// </summary>
    void OnEndPrepareAni()
    {
        StartCoroutine(OnProcess_EnterBattle());
    }

    /// <summary>
    /// Subtracts scaled frame time each frame until the delay runs out. A delay of 0 or less ends
    /// at once, and 2 seconds at 60 frames per second takes about 120 frames.
    /// </summary>
    IEnumerator OnProcess_Prepare(float _delay_time)
    {
        while (_delay_time > 0f)
        {
            _delay_time -= Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// 출발 연출을 시작하고 연출 시간이 지나면 전투 scene으로 들어간다
    /// </summary>
    IEnumerator OnProcess_EnterBattle()
    {
        if (null != _eventEnterBattleSequenceStart)
            _eventEnterBattleSequenceStart();

        yield return StartCoroutine(OnProcess_Prepare(_enterBattleSequenceTime));

        // The handle is looked up again after the wait, so if none is current by then,
        // DoStartBattle is skipped.
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        if (null != handle)
            handle.DoStartBattle();
    }

    /// <summary>
    /// 전투 시작 버튼 : 선택한 map의 전투 시작을 요청한다
    /// </summary>
    public void OnClickEnterBattle()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        if (null != handle)
        {
            // The panel effect plays on every click that finds a handle, before TryStartBattle.
            // Entry itself waits for the start event.
            var _obj = GetEnterBattleUIObj(_curBtnType);
            if (null != _obj)
                _obj.Execute();

            handle.TryStartBattle();
        }
    }

    void OnEvent_StartBattle()
    {
        StartCoroutine(OnProcess_EnterBattle());
    }

    /// <summary>
    /// 무한의 탑은 입장권, 나머지 전투는 스태미너로 입장한다
    /// </summary>
    void Reflash()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        // With no handle the map counts as non-ticket, so the Normal panel is used.
        bool isTicket = null != handle && Helper_BattleStage.IsEndlessTowerMap(handle.curMapType);
        SetEnterBattleUI(isTicket ? EnterBattleBtnType.Ticket : EnterBattleBtnType.Normal);
    }

    void SetEnterBattleUI( EnterBattleBtnType _type )
    {
        if( _curBtnType != _type )
        {
            _curBtnType = _type;
            // All panels are hidden first, so only the newly chosen one ends up visible.
            ClearActive();
            
            var _obj = GetEnterBattleUIObj( _curBtnType );
            if( null != _obj )
            {
                _obj.gameObject.SetActive( true );
                _obj.gameObject.active = true;
                _obj.Init();
            }
        }
    }

    void ClearActive()
    {
        if( null != normalTypeObj )
            UIMgr.SetActive( normalTypeObj.gameObject, false );

        if( null != ticketTypeObj )
            UIMgr.SetActive( ticketTypeObj.gameObject, false );
        
        if( null != ticketTypeObj_2 )
            UIMgr.SetActive( ticketTypeObj_2.gameObject, false );
    }

    /// <summary>
    /// None and any unlisted type give null, which every caller checks before use.
    /// </summary>
    EnterBattleUIBase GetEnterBattleUIObj(EnterBattleBtnType _type)
    {
        switch( _type )
        {
            case EnterBattleBtnType.Normal:
                return normalTypeObj;
            case EnterBattleBtnType.Ticket :
                return ticketTypeObj;
            case EnterBattleBtnType.Two_Ticket :
                return ticketTypeObj_2;
        }

        return null;
    }
}
