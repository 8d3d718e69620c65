using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Created on the first access to Instance.
/// </summary>
public class ScreenEffectObserver
{
    /// <summary>
    /// 액터들을 멈추는 변수
    /// </summary>
    private List<Actor> pause_occur_list = new List<Actor>();

    private List<Actor> dark_occur_list = new List<Actor>();
    private Color _ambientBeforeDark;

    /// <summary>
    /// 어둡게 하기를 요청한 액터를 등록한다. 첫 요청에서 조명을 intensity 배로 어둡게 한다.
    /// </summary>
    public void IncDarkChange(Actor _occur, float _trans_time, float _intensity)
    {
        if (null == _occur || dark_occur_list.Contains(_occur))
            return;

        dark_occur_list.Add(_occur);
        if (1 == dark_occur_list.Count && false == ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreDarkChange))
        {
            _ambientBeforeDark = RenderSettings.ambientLight;
            RenderSettings.ambientLight = _ambientBeforeDark * _intensity;
        }
    }

    /// <summary>
    /// 요청을 거둔다. 마지막 요청이 빠지면 조명을 되돌린다.
    /// </summary>
    public void DecDarkChange(Actor _occur)
    {
        if (false == dark_occur_list.Remove(_occur))
            return;

        if (0 == dark_occur_list.Count && false == ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreDarkChange))
        {
            RenderSettings.ambientLight = _ambientBeforeDark;
        }
    }

    private static ScreenEffectObserver _instance = null;
    public static ScreenEffectObserver Instance
    {
        get
        {
            if(_instance == null)
                _instance = new ScreenEffectObserver();
            return _instance;
        }
    }
}

/// <summary>
/// 화면효과 처리를 위한 기초적 클래스
/// </summary>
public abstract partial class ScreenEffectProcess
{
    #region Variables
    public struct DefaultCameraValue
    {
        public Vector3 pos;
        public float orthographicSize;
        public Quaternion rotation;
    }

    public struct DefaultAmbientValue
    {
        public float ambientIntensity;
        public Color ambientLight;
    }

    private readonly ScreenEffectType _effectType;
    
    /// <summary>
    /// Camera and ambient defaults are static and shared by every effect instance.
    /// </summary>
    protected static DefaultCameraValue _defaultCameraValue;
    /// <summary>
    /// Camera shake is centred on this position; it is reset whenever the default position is set.
    /// </summary>
    protected static Vector3 _movingCameraPos;
    
    protected static DefaultAmbientValue _defaultAmbientValue;

    /// <summary>
    /// 현재 진행중인 프랜드 효과
    /// </summary>
    private IEnumerator _curProcess_Execute = null;
    private IEnumerator _curSubProcess_Execute = null;

    /// <summary>
    /// 현재 진행중인 디프랜드(With 페이드아웃) 효과
    /// </summary>
    private IEnumerator _curProcess_Undo = null;
    private IEnumerator _curSubProcess_Undo = null;

    /// <summary>
    /// One flag set shared by all effects; a set bit makes the matching effect loop stop early.
    /// </summary>
    private static ScreenEffectFlag _effectFlag = ScreenEffectFlag.None;

    /// <summary>
    /// 이 프로세스가 날라가는 고정된 시간
    /// 시간이 지나면 이 프로세스는 저절로 없어진다. (만약 문제가 생겼을떄 방지용)
    /// </summary>
    public float fixedTime = 0;
    #endregion // Variables

    #region Constructors
    /// <summary>
    /// 생성자
    /// </summary>
    protected ScreenEffectProcess( ScreenEffectType _type)
    {
		_effectType = _type;
    }
    #endregion // Constructors

    #region Functioions
    /// <summary>
    /// One controller per camera, created on first request and kept until
    /// ClearPostEffectController.
    /// </summary>
    private readonly static Dictionary<Camera, ScreenPostEffectController> _postEffectDic = new Dictionary<Camera, ScreenPostEffectController>() ;

    /// <summary>
    /// 이펙트 타입
    /// </summary>
    public ScreenEffectType effectType
    {
        get { return _effectType; }
    }

    /// <summary>
    /// 진행중인가?
    /// </summary>
    public bool isProcessing
    {
        get { return (this.isProcessing_Execute || this.isProcessing_Undo); }
    }

    /// <summary>
    /// 진행중인가?(Exec)
    /// </summary>
    public bool isProcessing_Execute
    {
        get { return (null != _curProcess_Execute); }
    }

    /// <summary>
    /// 진행중인가?(Undo)
    /// </summary>
    public bool isProcessing_Undo
    {
        get { return (null != _curProcess_Undo); }
    }

    public virtual ScreenEffectFlag GetCurIgnoreFlag()
    {
        return ScreenEffectFlag.None;
    }

    #region Static
    /// <summary>
    /// 카메라 기본값 셋팅
    /// </summary>
    public static void SetDefaultCameraValue(Camera _camera)
    {
        if (null != _camera)
        {
            _defaultCameraValue.pos = _camera.transform.position;
            _defaultCameraValue.orthographicSize = _camera.orthographicSize;
            _defaultCameraValue.rotation = _camera.transform.rotation;
            
            // Resetting the moving position keeps later shakes centred on the new default.
            _movingCameraPos = _defaultCameraValue.pos;
        }
    }

    /// <summary>
    /// 카메라 값 셋팅
    /// </summary>
    public static void SetDefaultCameraPos(Vector3 _pos)
    {
        _defaultCameraValue.pos = _pos;

        _movingCameraPos = _defaultCameraValue.pos;
    }

    /// <summary>
    /// 기본 카메라 위치 얻기
    /// </summary>
    /// <returns>기본 카메라의 위치</returns>
    public static Vector3 GetDefaultCameraPos() { return _defaultCameraValue.pos; }

    /// <summary>
    /// 주변 환경 기본값 셋팅
    /// </summary>
    public static void SetDefaultAmbientValue(float _intensity, Color _color)
    {
        _defaultAmbientValue.ambientIntensity = _intensity;
        _defaultAmbientValue.ambientLight = _color;
    }
    
    /// <summary>
    /// 화면효과 제한사항 추가
    /// </summary>
    public static void AddFlag(ScreenEffectFlag _flag)
    {
        _effectFlag |= _flag;
    }

    /// <summary>
    /// 화면효과 제한사항 삭제
    /// </summary>
    public static void RemoveFlag(ScreenEffectFlag _flag)
    {
        _effectFlag &= ~_flag;
    }

    /// <summary>
    /// 전체 제한사항 삭제
    /// </summary>
    public static void ClearFlag()
    {
        _effectFlag = ScreenEffectFlag.None;
    }

    /// <summary>
    /// 어떤 제한사항이 있는가?
    /// </summary>
    public static bool IsFlag(ScreenEffectFlag _flag)
    {
        // True if any bit of _flag is set, so a combined mask matches when just one of its flags
        // is on.
        return (0 != ((int)_effectFlag & (int)_flag));
    }

    /// <summary>
    /// A null camera yields null, and callers check for it.
    /// </summary>
    protected static ScreenPostEffectController GetPostEffectController(Camera _camera)
    {
        ScreenPostEffectController _controller = null;
        if (null != _camera)
        {
            if (!_postEffectDic.TryGetValue(_camera, out _controller))
            {
                _controller = new ScreenPostEffectController();
                _controller.Init(_camera);

                _postEffectDic.Add(_camera, _controller);
            }
        }
        return _controller;
    }

    public static void ClearPostEffectController()
    {
        // Every controller is cleared before the map is emptied.
        if (0 < _postEffectDic.Count)
        {
            Dictionary<Camera, ScreenPostEffectController>.Enumerator _enumerator = _postEffectDic.GetEnumerator();
            while (_enumerator.MoveNext())
            {
                ScreenPostEffectController _controller = _enumerator.Current.Value;
                if (null != _controller)
                    _controller.Clear();
            }
            _postEffectDic.Clear();
        }
    }
    #endregion // Static

    /// <summary>
    /// [실행] 전환 속도
    /// A-B로 전환하는 속도이다.
    /// </summary>
    private float _transSpeed_Execute = 100f;
    /// <summary>
    /// Stored as the reciprocal of the time: 0.5 seconds gives speed 2; zero or negative stores
    /// 100, read back as 0.01 seconds.
    /// </summary>
    public float transTime_Execute
    {
        get { return (0f < this._transSpeed_Execute ? (1f / this._transSpeed_Execute) : 0.01f); }
        set { this._transSpeed_Execute = ((0f < value) ? (1f / value) : 100f); }
    }

	/// <summary>
    /// [해제] 전환 속도
    /// A-B로 전환했다가 다시 B-A로 전환하는 속도이다.
	/// </summary>
    private float _transSpeed_Undo = 100f;
    public float transTime_Undo
    {
        get { return (0f < this._transSpeed_Undo ? (1f / this._transSpeed_Undo) : 0.01f); }
        set { this._transSpeed_Undo = ((0f < value) ? (1f / value) : 100f); }
    }

    #region Functions
    // 메모리에 있는 값을 지운다. 전체값을 원래대로 되돌리는 목적은 아니라는 점을 명심!
    public void Clear()
    {
        // Only a running effect is stopped and reset to its defaults; an idle one is left
        // untouched.
        if (this.isProcessing)
        {
            this.StopProcess();
            this.ApplyDefault();
        }
    }

    /// <summary>
    /// [실행] 화면효과를 건다. 진행중이던 것은 놓고, 이 효과가 막는 효과들의 제한사항을 켠다.
    /// </summary>
    public void Execute()
    {
        this.StopProcess();
        ScreenEffectProcess.AddFlag(this.GetCurIgnoreFlag());

        this._curSubProcess_Execute = this.OnProcess_Execute(this._transSpeed_Execute);
        this._curProcess_Execute = this.OnBaseProcess_Execute();
        CoroutinePool.Start(this, this._curSubProcess_Execute);
        CoroutinePool.Start(this, this._curProcess_Execute);
    }

    /// <summary>
    /// [해제] 화면효과를 기본값으로 되돌리고, 켰던 제한사항을 거둔다.
    /// </summary>
    public void Undo()
    {
        this.StopProcess();
        ScreenEffectProcess.RemoveFlag(this.GetCurIgnoreFlag());

        // 해제는 전환(OnProcess_Undo)만 돌린다.
        this._curSubProcess_Undo = this.OnProcess_Undo(this._transSpeed_Undo);
        CoroutinePool.Start(this, this._curSubProcess_Undo);
    }

    // 기본 효과로 변환
    protected abstract void ApplyDefault();

    // 즉시 멈추게 한다.
    private void StopProcess()
    {
        if (this.isProcessing)
        {
            this.StopProcess_Execute();
            this.StopProcess_Undo();

            // Removes this effect's ignore flag from the shared set, even if another caller added
            // it.
            ScreenEffectProcess.RemoveFlag(this.GetCurIgnoreFlag());
        }
    }

    /// <summary>
    /// [실행] 화면효과 함수
    /// </summary>
    /// <returns>화면효과(실행) 프로세스</returns>
    private IEnumerator OnBaseProcess_Execute()
    {
        float _time = 0;
        while (_time < transTime_Execute)
        {
            _time += Time.deltaTime;

            // fixedTime holds the elapsed seconds of the running side.
            this.fixedTime = _time;
            yield return null;
        }

        this.StopProcess_Execute();
        yield return null;
    }

    /// <summary>
    /// The factor reaches 1 after 1 divided by speed seconds; speed 2 ends in about 0.5 seconds.
    /// </summary>
    protected abstract IEnumerator OnProcess_Execute(float _trans_speed);

    /// <summary>
    /// [해제] 화면효과 함수
    /// </summary>
    /// <returns>화면효과(해제) 프로세스</returns>
    private IEnumerator OnBaseProcess_Undo()
    {
        float _time = 0;
        while (_time < transTime_Undo)
        {
            _time += Time.deltaTime;

            if (!this.isProcessing_Execute)
            {
                yield return null;
                continue;
            }

            this.fixedTime = _time;
            yield return null;
        }

        this.StopProcess_Undo();
        yield return null;
    }

    protected abstract IEnumerator OnProcess_Undo(float _trans_speed);

    /// <summary>
    /// 실행 쪽 진행을 멈춘다(돌고 있던 코루틴을 놓는다).
    /// </summary>
    private void StopProcess_Execute()
    {
        if (null != this._curProcess_Execute)
        {
            this._curProcess_Execute = null;
            this._curSubProcess_Execute = null;
        }
    }

    /// <summary>
    /// 해제 쪽 진행을 멈춘다.
    /// </summary>
    private void StopProcess_Undo()
    {
        if (null != this._curProcess_Undo)
        {
            this._curProcess_Undo = null;
            this._curSubProcess_Undo = null;
        }
    }
    #endregion // Functions
    #endregion // Functioions
}
