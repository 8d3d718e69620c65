/*
 * Root of the scrolling lobby scene: it turns touches into camera drags and menu or actor clicks,
 * and fills the lobby actor slots from the current battle team. Init parents it under the Lobby
 * and hands it to the lobby camera, which reads envScroll, set in Awake, and the two bound marks.
 * A touch that starts on an object tagged LobbyMenu presses its LobbyMenuObject unless the camera
 * is fixed; a click on the same object fires it, and a click on an actor model runs that actor's
 * click action. Team change events only mark the slots stale; the slots reload when the last UI
 * window closes, and once at Start regardless. While a window is open, new lobby touches and
 * clicks are refused.
 */
using UnityEngine;
using System.Collections.Generic;

//=============================================================================
//
// Lobby scroll enV
//
//=============================================================================
[RequireComponent(typeof(EnvScroll))]
public partial class LobbyScrollEnv : MonoBehaviour
{
    // touch type
    public enum LobbyEnvTouchType
    {
        None = 0,
        Menu,           // touch menu
        Background,     // blank space, grass 등 dummy
    }

    //================================================================================
    //
    // public Properties
    //
    //================================================================================
    public static bool forceMemberUpdate = false;

    /// <summary>
    /// When false, touches and clicks are ignored entirely.
    /// </summary>
    public  bool            interactive         = true;     // interactive
    /// <summary>
    /// The RequireComponent attribute makes sure an EnvScroll is on the same GameObject.
    /// </summary>
    public EnvScroll        envScroll           { get; private set; }           // Env scroller

    //
    public Transform        leftTopTransform;
    /// <summary>
    /// The camera takes the x positions of these marks as its scroll bounds; a missing mark falls
    /// back to the camera's start x.
    /// </summary>
    public Transform        rightBottomTransform;

    // name board option
    public     float    nameBoardScale          = 0.7f;
    /// <summary>
    /// Passed to each slot's LoadNameBoard.
    /// </summary>
    public     float    nameBoardPosY           = 2.7f;

    // quest actor
    public List<ActorData>  lobbyActorDataList = new List<ActorData>();

    //================================================================================
    //
    // Propertys
    //
    //================================================================================
    public List<LobbyActor> lobbyActorList;
    private LobbyScrollCamera _lobbyCamera;

    // others
    private bool                    _changedBattleMemberData    = false;
    /// <summary>
    /// While true, touches neither start a drag nor press or click menu objects; actor clicks still
    /// work.
    /// </summary>
    private bool                    _isFixedCamera              = false;

    // touch event
    private LobbyEnvTouchType       _curTouchType               = LobbyEnvTouchType.None;       // current touch type
    private LobbyMenuObject         _selectedMenuObject;            // target object at menu
    /// <summary>
    /// Each move sets the camera from this position plus the total drag distance, so moves do not
    /// accumulate.
    /// </summary>
    private Vector3                 _touchStartCameraPos        = Vector3.zero;                 // When the touch started initial camera postion


    //================================================================================
    //
    // Initialize / Clear
    //
    //================================================================================
    public void Init( Lobby _lobby )
    { 
        // With no lobby, the camera reference is dropped, and every touch handler then returns
        // early.
        if( null != _lobby )
        {
            Transform myTransform = transform;

            // ※ Lobby ↔ ScrollEnv ↔ object
            myTransform.SetParent( _lobby.transform );
            myTransform.localPosition = Vector3.zero;
            myTransform.localScale = Vector3.one;
            myTransform.rotation = Quaternion.identity;

            _lobbyCamera = _lobby.lobbyCamera;
            if (null != _lobbyCamera)
            {
                // The camera reads envScroll here, so SetEnvScroll must already have run, as Awake
                // does.
                _lobbyCamera.Init(this);
            }
        }
        else
        {
            _lobbyCamera = null;
        }
    }
    
    // Lobby actor object clear(TempPc, Pet)
    public void Clear()
    {
        if (null != _lobbyCamera)
        {
            // The camera returns to its start and stops scrolling layers before the slots are
            // cleared.
            _lobbyCamera.Clear();
        }

        _curTouchType = LobbyEnvTouchType.None;

        _lobbyCamera = null;

        ClearActorSlot();
    }

    //========================================================
    //
    // 락 설정
    //
    //========================================================
    public void SetFixedCamera(bool _is_on)
    {
        if (_isFixedCamera != _is_on)
        {
            _isFixedCamera = _is_on;
        }
    }
    
    // 초기 위치로
    public void ApplyDefaultPos()
    {
        // Relies on a camera set by Init and not since removed by Clear.
        _lobbyCamera.ApplyDefaultPos();
    }

    public bool IsFixedCamera()
    {
        return _isFixedCamera;
    }

    //================================================================================
    //
    // Lobby actor load and clear  method
    //
    //================================================================================
    public void LoadLobbyActorList(List<BattleActorData> _actor_list)
    {
        // Every slot is cleared first; each entry then goes to the slot named by its own
        // slotIndex, and indices outside the list are ignored.
        ClearActorSlot();

		if (null != lobbyActorList &&
			null != _actor_list)
        {
		    int	nCnt	=	_actor_list.Count;

	        for (int i = 0; i < nCnt; i++)
	        {
	            UpdateLobbyActor( _actor_list[i].slotIndex, _actor_list[i] );
	        }
        }

    }

    public void ClearActorSlot()
    {
        if (null != lobbyActorList)
        {
            // Null slots are skipped.
            for (int i = 0, j = lobbyActorList.Count; i < j; i++)
            {
                if (null != lobbyActorList[i])
                {
                    lobbyActorList[i].Clear();
                }
            }
        }
    }

    public void SetEnvScroll()
    {
        envScroll = GetComponent<EnvScroll>();
    }

    //========================================================
    //
    // Unity CallBack
    //
    //========================================================
    void Awake()
    {
        SetEnvScroll();
    }

    void Start()
    {
        // Five empty entries are added here; OnDestroy empties the list again.
        for( int i = 0; i < 5; ++i )
        {
            var actorData = new ActorData();
            lobbyActorDataList.Add( actorData );
        }

        // Forced, so the team loads even though nothing has marked it changed.
        ReflashLobbyActorListExceptOnEable( true );
    }

    void OnEnable()
    {
        BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
        BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;

        TouchEvent.eventBegin0      += OnTouchEvent;
        TouchEvent.eventMove0       += OnTouchEvent;
        TouchEvent.eventEnd0        += OnTouchEvent;
        TouchEvent.eventClick       += OnClickEvent;

        UIMgr.eventOpenFirstWindow += OnOpenFirstWindow;
        UIMgr.eventClosedLastWindow += OnClosedLastWindow;
    }

    void OnDestroy()
    {
        // Clears the slots even if Clear was never called.
        ClearActorSlot();

        if( lobbyActorDataList != null && 0 < lobbyActorDataList.Count )
            lobbyActorDataList.Clear();
    }

    void OnDisable()
    {
        BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
        BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;

        TouchEvent.eventBegin0      -= OnTouchEvent;
        TouchEvent.eventMove0       -= OnTouchEvent;
        TouchEvent.eventEnd0        -= OnTouchEvent;
        TouchEvent.eventClick       -= OnClickEvent;

        UIMgr.eventOpenFirstWindow -= OnOpenFirstWindow;
        UIMgr.eventClosedLastWindow -= OnClosedLastWindow;
    }

    //================================================================================
    //
    // team member update event
    //
    //================================================================================
    void OnChangedBattleTeamMember( BattleTeamType _team_type )
    {
        // Only marks the slots stale; the reload waits for OnClosedLastWindow.
        _changedBattleMemberData = true;
    }


    //================================================================================
    //
    // Team member info update and return
    //
    //================================================================================
    void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _team_index)
    {
        _changedBattleMemberData = true;
    }

    void UpdateLobbyActor(int _slot_index, BattleActorData _actor_data)
    {
        if (null != lobbyActorList)
        {
            int list_count = lobbyActorList.Count;
            if (0 <= _slot_index && _slot_index < list_count)
            {
                LobbyActor lobby_actor = lobbyActorList[_slot_index];
                if (null != lobby_actor)
                {
                    // A slot already showing this actor ID is left as it is, even when the levels
                    // differ.
                    if (lobby_actor.loadedActorID != _actor_data.actorID)
                    {
                        // The name board loads only when InitSync reports success.
                        if (lobby_actor.InitSync(_actor_data.actorID, _actor_data.actorLevel, _actor_data.awakeLevel, _actor_data.actorSerial))
                        {
                            lobby_actor.LoadNameBoard(nameBoardScale, nameBoardPosY, _actor_data.awakeLevel);
                        }
                    }
                }
            }
        }
    }

    void UpdateLobbyActor(int _slot_index, ActorData _actor_data)
    {
        if (null != lobbyActorList)
        {
            int list_count = lobbyActorList.Count;
            if (0 <= _slot_index && _slot_index < list_count)
            {
                LobbyActor lobby_actor = lobbyActorList[_slot_index];
                if (null != lobby_actor)
                {
                    // No data for the slot clears it, which is how slots beyond the team size are
                    // emptied.
                    if (null != _actor_data)
                    {
                        if (lobby_actor.loadedActorID != _actor_data.actorID)
                        {
                            if (lobby_actor.InitSync(_actor_data.actorScript, _actor_data.actorLevel, _actor_data.awakenLevel, _actor_data.actorSerialID))
                            {
                                lobby_actor.LoadNameBoard(nameBoardScale, nameBoardPosY);
                            }
                        }
                    }
                    else
                    {
                        lobby_actor.Clear();
                    }
                }
            }
        }
    }

    //================================================================================
    //
    // OnTouch Event
    //
    //================================================================================
    void OnTouchEvent(TouchPhase _type, int _id, float _curX, float _curY, float _distX, float _distY)
    {
        if (false == interactive)
            return;

        if( null == _lobbyCamera )
            return;

        // Only the first touch id drives the lobby.
        if (_id == 0)
        {
            switch( _type )
            {
                // Only a touch that begins over UI is refused; its later moves and end then find
                // no touch type set and do nothing.
                case TouchPhase.Began:
                        // UI 위에서 터치 이벤트가 발생 시,
                        if (IsPointerOverUI())
                            return;

                        OnProcessTouch_Began( new Vector3( _curX, _curY, 0f ) );
                    break;

                case TouchPhase.Moved:
                        OnProcessTouch_Moved( new Vector3( _curX, _curY, 0f ), _distX, _distY );
                    break;

                case TouchPhase.Ended:
                        OnProcessTouch_Ended();
                    break;
            }
        }
    }

    void OnClickEvent(int _id, float _curX, float _curY)
    {
        if (false == interactive)
            return;

        if (null == _lobbyCamera)
            return;

        // UI 위에서 터치 이벤트가 발생 시,
        if (IsPointerOverUI())
            return;

        // Click
        OnProcessTouch_Click( new Vector3( _curX, _curY, 0f ) );
    }

    void OnProcessTouch_Began( Vector3 _screen_pos )
    {
        // Saved so each move can place the camera relative to where the touch began.
        _touchStartCameraPos = _lobbyCamera.curTransform.position;

        // begin raycast check
        Ray ray = _lobbyCamera.ScreenPointToRay(_screen_pos);
        RaycastHit hit;
        if( Physics.Raycast( ray, out hit ) )
        {
            GameObject target = hit.collider.gameObject;
            if( null != target )
            {
                if( IsLobbyMenuObject( target ) )
                {
                    if( false == _isFixedCamera )
                    {
                        // Any previously pressed menu object is released before the new one is
                        // pressed, and the touch also starts a camera drag.
                        if(null != _selectedMenuObject )
                        {
                            _selectedMenuObject.Clear();
                        }

                        _selectedMenuObject = target.GetComponent<LobbyMenuObject>();
                        if( null != _selectedMenuObject )
                        {
                            _curTouchType = LobbyEnvTouchType.Menu;

                            _selectedMenuObject.OnPushMenu();
                            _lobbyCamera.isDragging = true;
                        }
                    }

                    // A hit on a menu object never falls through to a background drag, even when
                    // the camera is fixed.
                    return;
                }
            }
        }
        
        // touch background
        if( false == _isFixedCamera )
        {
            // A miss, or a hit on anything else, drags the camera unless it is fixed.
            _curTouchType = LobbyEnvTouchType.Background;
            _lobbyCamera.isDragging = true;
        }
    }

    void OnProcessTouch_Moved( Vector3 _screen_pos, float _distX, float _distY )
    {
        if( _curTouchType != LobbyEnvTouchType.None )
        {
            switch( _curTouchType )
            {
                case LobbyEnvTouchType.Menu: 
                case LobbyEnvTouchType.Background:
                        // Starting at x 3 with a drag of 200 pixels and moveDelta 0.01, the camera
                        // goes to 3 - 2 = 1; LateUpdate then clamps it and measures the speed.
                        _lobbyCamera.curTransform.position = _touchStartCameraPos - new Vector3( _distX * _lobbyCamera.moveDelta, 0f, 0f );
                    break;
            }
        }
    }

    void OnProcessTouch_Ended()
    {
        if( _curTouchType != LobbyEnvTouchType.None )
        {
            switch( _curTouchType )
            {
                // The pressed look is cleared, but the selection is kept so a following click can
                // match it; a background touch drops the selection.
                case LobbyEnvTouchType.Menu:
                        if( null != _selectedMenuObject )
                        {
                            _selectedMenuObject.Clear();
                        }
                    break;

                default:
                        _selectedMenuObject = null;
                    break;
            }

            _curTouchType = LobbyEnvTouchType.None;
            // Ending the drag lets the camera glide on with the speed last measured.
            _lobbyCamera.isDragging = false;
        }
    }

    void OnProcessTouch_Click( Vector3 _screen_pos )
    {
        // click raycast check
        Ray ray = _lobbyCamera.ScreenPointToRay( _screen_pos );
        RaycastHit hit;
        if( Physics.Raycast( ray, out hit ) )
        {
            GameObject target = hit.collider.gameObject;
            if( null != target )
            {
                // select lobby menu object check
                if( null != _selectedMenuObject &&
                    IsLobbyMenuObject( target ) )
                {
                    if( false == _isFixedCamera )
                    {
                        // The menu fires only when the clicked object is the one pressed at touch
                        // start; the selection is dropped either way.
                        if( _selectedMenuObject == target.GetComponent<LobbyMenuObject>() )
                        {
                            _selectedMenuObject.OnClickMenu();
                        }

                        _selectedMenuObject = null;
                    }

                    return;
                }

                // select lobby actor
                int actor_cnt = lobbyActorList.Count;
                // A hit that is not a menu object, or a menu object with no selection, is checked
                // against each slot's model; the first match gets the click.
                for( int i = 0; i < actor_cnt; ++i )
                {
                    if( target == lobbyActorList[i].modelTarget )
                    {
                        lobbyActorList[i].TryClickAction();
                        return;
                    } 
                }
            }
        }
    }

    bool IsLobbyMenuObject( GameObject _target )
    {
        if( null != _target )
        {
            // Menu objects are recognised only by the LobbyMenu tag.
            return _target.CompareTag("LobbyMenu");
        }

        return false;
    }

    /// <summary>
    /// While any window is open, IsPointerOverUI treats every touch as over UI.
    /// </summary>
    void OnOpenFirstWindow()
    {
        _isOpenWindow = true;
    }

    /// <summary>
    /// Back on the lobby, the actors follow a team changed meanwhile.
    /// </summary>
    void OnClosedLastWindow()
    {
        _isOpenWindow = false;
        ReflashLobbyActorListExceptOnEable(false);
    }

    // a main window is open over the lobby
    private bool _isOpenWindow = false;

    bool CheckOpenWindow()
    {
        return _isOpenWindow;
    }

    /// <summary>
    /// Loads the members of the current battle team into the lobby actor slots, when the team
    /// changed since the last load (or when forced).
    /// </summary>
    public void ReflashLobbyActorListExceptOnEable(bool _force_update)
    {
        // Runs only when forced, when a team event has marked the slots, or when the static
        // request is set.
        if (false == _force_update && false == _changedBattleMemberData && false == forceMemberUpdate)
            return;

        // Both flags are consumed before loading, so the next call skips unless something marks
        // the team again.
        _changedBattleMemberData = false;
        // forceMemberUpdate is static, so one request covers every instance, and the first reload
        // to run clears it.
        forceMemberUpdate = false;

        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        int count = (null != lobbyActorList) ? lobbyActorList.Count : 0;
        for (int i = 0; i < count; ++i)
        {
            // Slot i takes member i of the team. With five slots and three members, slots 3 and 4
            // get null and are cleared, as are all slots when there is no team.
            ActorData actor_data = (null != team && null != team.actorArray && i < team.actorArray.Length) ? team.actorArray[i] : null;
            UpdateLobbyActor(i, actor_data);
        }
    }

    bool IsPointerOverUI()
    {
        // An open window blocks the lobby before TouchEvent is asked.
        if (CheckOpenWindow())
            return true;

        return TouchEvent.IsPointerOverUI();
    }
}
