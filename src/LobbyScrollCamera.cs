/*
 * Scrolls the lobby camera sideways across an environment and makes the environment's layers
 * follow it. Init, called by LobbyScrollEnv, records the starting position, the x bounds from the
 * environment's marks and the world size of one screen pixel. Each LateUpdate moves x in one of
 * three ways: an arrow move toward a goal at fixed speed, a drag where other code sets the
 * position and this code only measures the speed, or a glide that slows after release. The result
 * is clamped to the bounds, and the layers are shifted by the camera's offset from its start.
 * LobbyMgr events start arrow moves.
 */
using UnityEngine;

//====================================
//
// Lobby scroll camera
//
//====================================

public class LobbyScrollCamera : MonoBehaviour
{
    /// <summary>
    /// Share of the glide speed left after one second: 10 units per second falls to 1.35 after one
    /// second and to about 0.18 after two.
    /// </summary>
    public float        decelerationRate        = 0.135f;
    public float        arrowSpeed              = 15.0f;

    private Transform   _transform              = null;
    private Vector3     _orgPos                 = Vector3.zero;
    /// <summary>
    /// Position at the last layer update; drag speed is measured against it, and layers move only
    /// when the position differs from it.
    /// </summary>
    private Vector3     _lastViewPos            = Vector3.zero;
    private bool        _isArrowClick           = false;

    /// <summary>
    /// Goal x of the current arrow move; its sign, or the start x when it is zero, sets the
    /// direction.
    /// </summary>
    private float       _golPosX                = 0.0f;
    private float       _startPosX              = 0.0f;

    private float       _cameraVelocityX        = 0.0f;
    private bool        _isDragging             = false;

    /// <summary>
    /// Both bounds fall back to the start x when a mark is missing, which pins the camera on that
    /// side.
    /// </summary>
    private float       _minX                   = 0.0f;
    private float       _maxX                   = 0.0f;
    
    // Lobby env
    private LobbyScrollEnv          _lobbyEnv           = null;
    private EnvScroll               _envScrollTarget    = null;

    // scroll layer
    ScrollLayerData     _scrollLayer_FrontTop       = new ScrollLayerData();
    ScrollLayerData     _scrollLayer_FrontBottom    = new ScrollLayerData();
    ScrollLayerData     _scrollLayer_BG2            = new ScrollLayerData();

    public Transform    curTransform
    {
        get { return _transform; }
    }

    public Camera curCamera { get; private set; }

    /// <summary>
    /// World units per screen pixel: an orthographic size of 5 on a 1000 pixel tall screen gives 10
    /// / 1000 = 0.01; it is 0 without a camera or a screen height.
    /// </summary>
    public float    moveDelta { get; private set; }

    public bool     isDragging
    {
        get
        {
            return _isDragging;
        }
        set
        {
            // Starting a drag drops any glide speed; LateUpdate then measures the speed from the
            // drag itself.
            if (_isDragging != value)
            {
                _isDragging = value;
                if (_isDragging)
                {
                    _cameraVelocityX = 0f;
                }
            }
        }
    }

    //========================================================
    //
    // 초기화, 리셋
    //
    //========================================================

    // 초기화
    public void Clear()
    {
        _lastViewPos = _orgPos;

        if (null != _transform)
            _transform.position = _orgPos;

        // Without an env scroll target LateUpdate does nothing, so after Clear the camera stays at
        // its start.
        _envScrollTarget = null;
        _lobbyEnv = null;
    }
    
    // 초기 위치로
    public void ApplyDefaultPos()
    {
        _transform.position = _orgPos;
        _cameraVelocityX = 0.0f;
        _isArrowClick = false;
    }

    // 스크린에서 광선발사
    public Ray ScreenPointToRay(Vector3 _screen_pos)
    {
        if( null != curCamera )
            return curCamera.ScreenPointToRay(_screen_pos);
        return new Ray();
    }

    //========================================================
    //
    // 초기화
    //
    //========================================================
    public void InitData()
    {
        _transform = transform;
        _orgPos = _transform.position;
        curCamera = GetComponent<Camera>();

        isDragging = false;
    }

    /// <summary>
    /// Scrolls the env of the lobby: its layers follow the camera, which moves between the env's
    /// left-top and right-bottom marks; one screen pixel of drag is moveDelta world units.
    /// </summary>
    public void Init(LobbyScrollEnv _lobby_env)
    {
        InitData();

        _lobbyEnv = _lobby_env;
        _envScrollTarget = _lobby_env.envScroll;
        if (null != _envScrollTarget)
        {
            _envScrollTarget.InitOrgPos();
        }

        _minX = (null != _lobby_env.leftTopTransform) ? _lobby_env.leftTopTransform.position.x : _orgPos.x;
        _maxX = (null != _lobby_env.rightBottomTransform) ? _lobby_env.rightBottomTransform.position.x : _orgPos.x;

        moveDelta = (null != curCamera && 0 < Screen.height) ? curCamera.orthographicSize * 2.0f / Screen.height : 0.0f;
    }

    //========================================================
    //
    // Unity method
    //
    //========================================================

    // lobby them type change event
    void OnChangedLobbyTheme( LobbyThemeType _theme )
    {
        if (null == _envScrollTarget)
            return;

        // Layers go back to a zero offset while the camera stays put; they shift again only once
        // the camera position changes.
        EnvScroll.MoveEnvScrollGroup( Vector3.zero, _envScrollTarget.scrollLayerList );
    }

    // Unity callback
    void Awake()
    {
        _transform = transform;
        _orgPos = _transform.position;
        curCamera = GetComponent<Camera>();

        isDragging = false;
    }
    
    void OnEnable()
    {
        LobbyMgr.eventMoveDefaultLobbyView += OnEventMoveLobbyView;
        LobbyMgr.eventMoveHeroDungeon += OnEventMoveHeroDungeon;
        LobbyMgr.eventChangedLobbyTheme += OnChangedLobbyTheme;
    }

    void OnDisable()
    {
        LobbyMgr.eventMoveDefaultLobbyView -= OnEventMoveLobbyView;
        LobbyMgr.eventMoveHeroDungeon -= OnEventMoveHeroDungeon;
        LobbyMgr.eventChangedLobbyTheme -= OnChangedLobbyTheme;
    }

    /// <summary>
    /// Arrow moves run at arrowSpeed to their goal; a released drag keeps its speed and slows by
    /// decelerationRate per second. The camera stays within the bounds and the env layers follow.
    /// </summary>
    void LateUpdate()
    {
        if (null == _envScrollTarget)
            return;

        // Unscaled time keeps scrolling running when Time.timeScale is changed, for example set to
        // zero.
        float delta_time = Time.unscaledDeltaTime;
        Vector3 pos = _transform.position;

        if (_isArrowClick)
        {
            pos.x += GetSpeed() * delta_time;
            _transform.position = pos;
            SetArrowFlag();
            // Read again because SetArrowFlag may have snapped x to 0.
            pos = _transform.position;
        }
        else if (_isDragging)
        {
            // The touch handler has already moved the camera, so the speed is the step since the
            // last frame: 0.2 units in 0.02 seconds gives 10 units per second, kept for the glide
            // after release.
            if (0f < delta_time)
                _cameraVelocityX = (pos.x - _lastViewPos.x) / delta_time;
        }
        else if (0f != _cameraVelocityX)
        {
            pos.x += _cameraVelocityX * delta_time;
            _cameraVelocityX *= (float)System.Math.Pow(decelerationRate, delta_time);
            // Below 0.01 units per second the glide stops.
            if (Mathf.Abs(_cameraVelocityX) < 0.01f)
                _cameraVelocityX = 0f;
        }

        // Reaching a bound also ends any glide or arrow move.
        if (pos.x < _minX || _maxX < pos.x)
        {
            pos.x = Mathf.Clamp(pos.x, _minX, _maxX);
            _cameraVelocityX = 0f;
            _isArrowClick = false;
        }
        _transform.position = pos;

        if (_lastViewPos != pos)
        {
            // Layers receive the full offset from the start position, not the step since the last
            // frame.
            EnvScroll.MoveEnvScrollGroup(pos - _orgPos, _envScrollTarget.scrollLayerList);
            _lastViewPos = pos;
        }
    }

    //================================================================================
    //
    // inertial
    //
    //================================================================================
    void SetArrowFlag()
    {
        // Ends the arrow move once x passes the goal; the camera is not snapped to a nonzero goal,
        // so it may pass it by up to one frame's step. For a zero goal, the start side decides
        // which crossing counts, and x is then set exactly to 0.
        if (_golPosX < 0)
        {
            if (curTransform.position.x < _golPosX)
                _isArrowClick = false;
        }
        else if (0 < _golPosX)
        {
            if (_golPosX < curTransform.position.x)
                _isArrowClick = false;
        }
        else
        {
            if (0 < _startPosX)
            {
                if (curTransform.position.x < _golPosX)
                {
                    InitPosX();
                    _isArrowClick = false;
                }
            }
            else
            {
                if (_golPosX < curTransform.position.x)
                {
                    InitPosX();
                    _isArrowClick = false;
                }
            }
        }
    }


    void InitPosX()
    {
        Vector3 pos = curTransform.position;
        pos.x = 0.0f;
        curTransform.position = pos;
    }


    float GetSpeed()
    {
        if (_golPosX < 0)
            return arrowSpeed * -1;
        else if (0 < _golPosX)
            return arrowSpeed;
        else
        {
            if (0 < _startPosX)
                return arrowSpeed * -1;
            else
                return arrowSpeed;
        }
    }

    //================================================================================
    //
    // Move one lobby view
    //
    //================================================================================
    public void MoveLobbyView( LobbyViewMoveType _type, out float _posX )
    {
        // Only reports the target x for a view; it does not move the camera.
        switch (_type)
        {
            case LobbyViewMoveType.Left:
                _posX = _minX;
                break;
            case LobbyViewMoveType.Right:
                _posX = _maxX;
                break;
            default:
                _posX = 0.0f;
                break;
        }
    }

    //================================================================================
    //
    // Lobby event method
    //
    //================================================================================
    void OnEventMoveLobbyView(LobbyViewMoveType _type)
    {
        if( null == _envScrollTarget )
            return;

        _isArrowClick = true;
        _cameraVelocityX = 0f;

        Vector3 pos = _transform.position;

        _startPosX = _transform.position.x;

        // Signed offset from the start along the camera's right axis: positive when the camera
        // sits right of it.
        float delta = Vector3.Dot(_transform.right, pos - _orgPos);
        // From the right side, Left returns to the start and Right goes to the right bound; from
        // the left side, Left goes to the left bound and Right returns to the start. At the start,
        // both go to the bounds. With start 0, bounds -10 and 10 and the camera at 4, Left sets
        // goal 0, GetSpeed gives -15 because the start x is positive, and the move ends snapped to
        // 0 once x drops below 0.
        if (delta > 0f)
        {
            if (_type == LobbyViewMoveType.Left)
                _golPosX = _orgPos.x;
            else
                _golPosX = _maxX;
        }
        else if (delta < 0f)
        {
            if (_type == LobbyViewMoveType.Left)
                _golPosX = _minX;
            else
                _golPosX = _orgPos.x;
        }
        else
        {
            if (_type == LobbyViewMoveType.Left)
                _golPosX = _minX;
            else
                _golPosX = _maxX;
        }

    }

    void OnEventMoveHeroDungeon()
    {
        if (null == _envScrollTarget)
            return;

        _isArrowClick = true;
        _cameraVelocityX = 0f;
        _golPosX = _maxX;
    }
}
