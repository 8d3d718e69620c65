/*
 * Drives the lifetime and per-frame behaviour of spawned visual effects. FXEffect gets a placement
 * mode from one of its Init_ methods, which fills one of four prebuilt EffectBase helpers and then
 * runs InitBase once. From then on its Update advances an FXElement, ticks the helper and destroys
 * the object when its life time runs out. FXElement passes every pause, scale, mirror, hide and
 * unscaled-time change to six unit handlers, each adjusting one kind of component under the
 * effect: animators, sprite sheets, scrolling textures, particle systems, trails and billboards.
 * BillboardLookAt turns an object toward the camera each LateUpdate and, in bone-following mode,
 * detaches from its parent while copying the parent's position every frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Start, Update and LateUpdate run in the editor as well, so the
/// camera-facing rotation also shows while editing a scene.
/// </summary>
[ExecuteInEditMode]
public class BillboardLookAt : MonoBehaviour
{
    /// <summary>
    /// Selects bone-following mode. Only InitInboneEffect acts on it during Start, so the
    /// InboneEffect setter must run before Start for the detach to happen; if it is set true later,
    /// _parenttransform stays null and the next Update destroys the object.
    /// </summary>
    private bool _InboneEffect;
    /// <summary>
    /// When left null, OnEnable falls back to Camera.main.
    /// </summary>
    public Camera targetCamera = null;
    /// <summary>
    /// Parent saved when bone-following mode detaches. While that mode is on, this object lives
    /// only as long as the parent: a destroyed parent compares equal to null and triggers
    /// DestroyMe.
    /// </summary>
    private Transform _parenttransform = null;
    Transform _transform = null;
    /// <summary>
    /// Resolved in OnEnable only, so a camera change takes effect the next time the component is
    /// enabled.
    /// </summary>
    Transform _cameraTransform = null;
    void Start()
    {
        // Start runs after OnEnable, so the camera is already resolved when the first LateUpdate
        // uses both cached transforms.
        _transform = transform;
        InitInboneEffect();
    }

    /// <summary>
    /// Turns bone-following off and puts the object back under its saved parent. Passing false
    /// keeps the current local position, rotation and scale, so the values set while detached are
    /// read relative to the parent.
    /// </summary>
    public void TryRestoreParent()
    {
        _InboneEffect = false;
        if (_parenttransform)
        {
            _transform.SetParent(_parenttransform, false);
        }
    }

    void InitInboneEffect()
    {
        // Ordinary billboards keep their parent and need nothing here.
        if (!_InboneEffect)
        {
            return;
        }

        _parenttransform = transform.parent;
        // The default worldPositionStays keeps the world pose on detach; from here on the world
        // placement is rebuilt each LateUpdate.
        transform.SetParent(null);
        _transform = transform;
    }

    /// <summary>
    /// Runs on every enable, including after OnBecameVisible re-enables the component, so the
    /// camera lookup is refreshed each time. With no targetCamera and no main camera it stays null,
    /// and LateUpdate then leaves the rotation alone.
    /// </summary>
    private void OnEnable()
    {
        if (null != targetCamera)
        {
            _cameraTransform = targetCamera.transform;
        }
        else
        {
            _cameraTransform = null != Camera.main ? Camera.main.transform : null;
        }
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// In bone-following mode the object is reattached to its parent, with its local values kept,
    /// for the span between Update and LateUpdate; LateUpdate detaches it again. Once the parent
    /// has been destroyed the billboard destroys itself instead.
    /// </summary>
    void Update()
    {
        if (_InboneEffect)
        {
            if (_parenttransform != null)
            {
                _transform.SetParent(_parenttransform,false);
            }
            else
            {
                DestroyMe();
            }
        }
    }
    
    /// <summary>
    /// Orientation is set here, after all Update calls, so it uses this frame's camera and parent
    /// positions.
    /// </summary>
    private void LateUpdate()
    {
        if (_InboneEffect)
        {
            if (_parenttransform != null)
            {
                InboneEffectLateUpdate();
            }
            else
            {
                DestroyMe();
            }
        }
        else
        {
            NormalEffectLateUpdate(); 
        }
    }

    /// <summary>
    /// Removes the whole GameObject, not only this component, once the followed parent no longer
    /// exists.
    /// </summary>
    void DestroyMe()
    {
        if (gameObject != null)
        {
            Debug.Log("lookatme destroyy" + gameObject.name);
            GameObject.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Aligns the object with the camera's view direction rather than pointing it at the camera
    /// position. LookRotation of the reversed camera forward makes every billboard share one
    /// orientation facing the camera plane; for example, a camera looking along +Z gives vDir
    /// (0,0,-1) and a yaw of 180. Each axis whose fixedAxis flag is false then gets its saved local
    /// angle back, so only flagged axes follow the camera.
    /// </summary>
    void NormalEffectLateUpdate()
    {
        if (null != _transform && null != _cameraTransform)
        {
            // Saved before the rotation is overwritten so that unfixed axes can be restored.
            Vector3 svInitRot = _transform.localEulerAngles;
            Vector3 vDir = _cameraTransform.forward * -1;
            _transform.rotation = Quaternion.LookRotation(vDir);

            // Read back in local space, so under a rotated parent the per-axis values are relative
            // to that parent.
            Vector3 newRot = _transform.localEulerAngles;
            if (!fixedAxisX)
            {
                newRot.x = svInitRot.x;
            }

            if (!fixedAxisZ)
            {
                newRot.z = svInitRot.z;
            }

            // When Y follows the camera and mirroring is on, the yaw is negated, for example 30
            // becomes -30, so a mirrored effect turns the opposite way.
            if (!fixedAxisY)
            {
                newRot.y = svInitRot.y;
            }
            else if(_reverseScaleX)
            {
                newRot.y *= -1;
            }

            _transform.localEulerAngles = newRot;
        }
    }



    /// <summary>
    /// Undoes the reattachment made in Update, places the object at the parent's world position and
    /// points its forward axis at the camera position, unlike the normal mode, which uses the
    /// camera direction. Only the parent's position is followed, not its rotation.
    /// </summary>
    void InboneEffectLateUpdate()
    {
        if (null != _transform && null != _cameraTransform && _parenttransform!=null)
        {
            Vector3 _posWorld = _parenttransform.position;
			// SetParent(null) keeps world scale by rewriting localScale, so the local value is
			// saved and put back. For example, local scale 1 under a parent scaled 2 becomes 2
			// after detaching and is reset to 1.
			Vector3 _scaleCurrent = _transform.localScale;
			_transform.SetParent(null);            
			// With no parent, localPosition is the world position.
			_transform.localPosition = _posWorld;
            _transform.LookAt(_cameraTransform.position);
			_transform.localScale = _scaleCurrent;
        }
    }

    /// <summary>
    /// Write-only; see _InboneEffect for when it must be set.
    /// </summary>
    public bool InboneEffect
    {
        set { _InboneEffect = value; }
    }

    /// <summary>
    /// A true flag lets that axis take the camera-facing value in NormalEffectLateUpdate; false
    /// keeps the object's own local angle. Bone-following mode does not use these flags.
    /// </summary>
    public bool fixedAxisX = true;
    public bool fixedAxisY = true;
    public bool fixedAxisZ = true;

    /// <summary>
    /// Affects only the Y axis, and only while fixedAxisY is true; FXElement_BillBoard.SetMirror
    /// sets it.
    /// </summary>
    private bool _reverseScaleX = FXElement.DEFAULT_EFFECT_MIRROR;
    public bool reverseScaleX
    {
        set { _reverseScaleX = value; }
    }

    /// <summary>
    /// These callbacks come from a Renderer on the same object. Disabling the component stops
    /// Update and LateUpdate while no camera sees it, and re-enabling runs OnEnable again.
    /// </summary>
    void OnBecameVisible()
    {
        this.enabled=true;
    }

    void OnBecameInvisible()
    {
        this.enabled = false;
    }
}

/// <summary>
/// Placement helper selected by FXEffect. Init runs once from InitBase, Update runs every FXEffect
/// frame, and Release runs when the effect ends. _owner_transform is also what IsSameOwnerTR
/// compares against actor events, so leaving it null keeps those events from affecting the effect.
/// </summary>
internal abstract class EffectBase
{
    public Transform _owner_transform;
    public Transform _fx_transform;

    public abstract void Init();
    public abstract void Release();
    public abstract void Update();
}

public partial class FXEffect : MonoBehaviour
{
    /// <summary>
    /// Created with the component but usable only after Awake hands it the GameObject.
    /// </summary>
    private FXElement         _fx_element = new FXElement();
    public BONE_TYPE          eBoneType;
    public EFFECT_ATTACH_TYPE eEffectAttachType;
    public EFFECT_FORWARD_TYPE eEffectForwardType = EFFECT_FORWARD_TYPE.TEAM;

    public Vector3            vEffectOffsetPos = Vector3.zero;
    public Vector3            vEffectOffsetRot = Vector3.zero;
    public bool               isInheritOwnerScale = true;
    public float              fAdjustmentPosition = Helper_AnimEvent.ClampAdjustmentPosition(1f);

    /// <summary>
    /// Cached transform handed to each placement helper.
    /// </summary>
    private Transform         _fx_transform;
    /// <summary>
    /// The helper chosen by the last Init_ call; null before any Init_ call and after Release.
    /// </summary>
    private EffectBase        _current_effect;
    /// <summary>
    /// Accumulates the same delta that drives the elements, so pausing also slows the lifetime.
    /// </summary>
    private float             _elapse_time = 0;
    private bool              _useUnscaledDeltatime;
    /// <summary>
    /// Tracks the owner's pause state; while it is set and unscaled mode is off, time runs at 5%
    /// speed.
    /// </summary>
    private bool              _pause;
    /// <summary>
    /// Guards the static event subscription so InitBase subscribes once and Release unsubscribes
    /// once.
    /// </summary>
    private bool              _initialized;

    /// <summary>
    /// Used only as indexes into _effectType; End gives its length of four.
    /// </summary>
    enum FX_EFFECT_TYPE
    {
        Default = 0,
        Normal,
        NonTarget,
        BGEffect,
        End,
    };

    /// <summary>
    /// Used when the prefab has no FX_LifeTime or its value is negative.
    /// </summary>
    public static float DEF_DEFAULT_LIFE_TIME = 2.0f;
    /// <summary>
    /// Upper clamp for InitLifeTime, and a hard cap in Update that applies even when a life time of
    /// 0 disables the normal expiry.
    /// </summary>
    public static float DEF_MAX_LIFE_TIME = 120.0f;
     
    private float _life_time = DEF_DEFAULT_LIFE_TIME;
    public float lifeTime
    {
        get { return _life_time; }
    }

    /// <summary>
    /// One reusable instance per placement kind; the Init_ methods refill and select one instead of
    /// allocating.
    /// </summary>
    private EffectBase[] _effectType = new EffectBase[(int)FX_EFFECT_TYPE.End];

    /// <summary>
    /// Builds the helpers, has FXElement scan the effect's children and reads the life time, all
    /// before any Init_ call. The local scale FXElement captures here becomes the base for later
    /// SetScale calls.
    /// </summary>
    void Awake()
    {
        _effectType[(int)FX_EFFECT_TYPE.Default]   = new DefaultEffect();
        _effectType[(int)FX_EFFECT_TYPE.Normal]    = new NormalEffect();
        _effectType[(int)FX_EFFECT_TYPE.NonTarget] = new NonTargetEffect();
        _effectType[(int)FX_EFFECT_TYPE.BGEffect] = new BGEffect();
        _current_effect = null;

        _fx_element.Awake(gameObject);
        _fx_transform = transform;
        
        InitLifeTime();
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Must run after _current_effect is assigned, because it calls that helper's Init. It acts
    /// only while _initialized is false, so a second Init_ call on a running effect swaps the
    /// selected helper and its data without running Init or resetting time. Attached effects ignore
    /// the scale argument inside FXElement.Init.
    /// </summary>
    void InitBase(float scale, bool isAttached, bool isMirror, bool isActorPause)
    {
        if(!_initialized)
        {
            _useUnscaledDeltatime = false;
            _pause = isActorPause;
            _elapse_time = 0;
            _fx_element.Init(scale, isAttached, isMirror, isActorPause);
            _current_effect.Init();

            // These are static events, so the handlers stay referenced until Release removes them.
            FXEffectMgr.eventChangeActorPause += OnActorPause;
            FXEffectMgr.eventActorDie += OnActorDie;

			_initialized = true;
        }
    }

    /// <summary>
    /// Until an Init_ method has run, the effect neither advances nor expires.
    /// </summary>
    void Update()
    {
        if (!_initialized)
            return;

        if(_current_effect == null)
        {
            Release();
            return;
        }
        
        // Both branches read unscaled delta, so Time.timeScale does not slow the effect; the pause
        // factor applies only outside unscaled mode. For example, 0.016 s while paused becomes
        // 0.0008 s.
        float fDeltaTime = 0f;
        if(_useUnscaledDeltatime)
        {
            fDeltaTime = Time.unscaledDeltaTime;
        }
        else
        {
            fDeltaTime = Time.unscaledDeltaTime;
            if (true == _pause)
            {
                fDeltaTime *= 0.05f;
            }
        }
        // Elements and the helper are updated before the life check, so the last frame still
        // updates them before Release.
        _fx_element.Update(fDeltaTime);
        _current_effect.Update();
        
        // Elapsed time is checked before it grows: with a 2.0 s life and 0.5 s frames the check
        // sees 0, 0.5, 1, 1.5 and 2, and releases on the fifth frame. A life time of 0 skips this
        // test and leaves only the 120 s cap.
        if (_life_time != 0 && _elapse_time >= _life_time)
        {
            Release();
            return;
        }
        else
        {
            
            _elapse_time += fDeltaTime;
            // Also covers life times given through SetLifeTime, which are not clamped:
            // SetLifeTime(300) still ends after about 120 s.
            if(_elapse_time > DEF_MAX_LIFE_TIME)
            {
                Release();
            }
        }
    }

    /// <summary>
    /// Ends the effect: unhooks the actor events and removes the object.
    /// </summary>
    public void Release()
    {
        if (_initialized)
        {
            FXEffectMgr.eventChangeActorPause -= OnActorPause;
            FXEffectMgr.eventActorDie -= OnActorDie;
            _initialized = false;
        }

        // Releasing the helper clears its owner reference, so later actor events no longer match
        // this effect.
        if (null != _current_effect)
        {
            _current_effect.Release();
            _current_effect = null;
        }

        // Runs even when no Init_ method was ever called, so Release always removes the object.
        Destroy(gameObject);
    }

    /// <summary>
    /// Reaches every renderer under the effect through all element units.
    /// </summary>
    public void SetHide(bool hide)
    {
        if (_fx_element != null)
        {
            _fx_element.SetHideRenderer(hide);
        }
    }

    /// <summary>
    /// FXElement.SetScale ignores a value equal to the current one.
    /// </summary>
    public void SetScale(float scale)
    {
        if(_fx_element != null)
        {
            _fx_element.SetScale(scale);
        }
    }

    /// <summary>
    /// Not clamped like InitLifeTime; 0 disables the life check, and Update's 120 s cap still
    /// applies.
    /// </summary>
    public void SetLifeTime(float time)
    {
        _life_time = time;
    }

    /// <summary>
    /// Reads the prefab's FX_LifeTime if present and clamps it: negative values fall back to 2 s
    /// and values above 120 s become 120 s. A value of 0 is kept and means no limit apart from the
    /// cap.
    /// </summary>
    void InitLifeTime()
    {
        FX_LifeTime FXLifeTime = gameObject.GetComponent<FX_LifeTime>();
        if (null != FXLifeTime)
        {
            _life_time = FXLifeTime.LifeTime;
        }

        if (_life_time < 0)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogErrorFormat("invalid life time! [{0}]", gameObject.name);
            }
            _life_time = DEF_DEFAULT_LIFE_TIME;
        }
        else if (_life_time > DEF_MAX_LIFE_TIME)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarningFormat("over max life time! [{0}]", gameObject.name);
            }
            _life_time = DEF_MAX_LIFE_TIME;
        }
    }

    /// <summary>
    /// Reacts only when the event's owner is this effect's owner; Default and BG effects have no
    /// owner and are never paused from here.
    /// </summary>
    private void OnActorPause(Transform ownerTR, bool pause)
    {
        // Unscaled Update라면 각각의 객체들이 알아서 처리
        if(false == _useUnscaledDeltatime)
        {
            if (false == IsSameOwnerTR(ownerTR))
                return;

            // Compared first so that the elements are touched only on an actual change.
            if(_pause != pause)
            {
                _pause = pause;
                _fx_element.SetPause(pause);
            }
        }
    }

    /// <summary>
    /// Switches every element unit between scaled and real-time playback; Update's delta then
    /// ignores the pause factor.
    /// </summary>
    public void SetUseUnscaledUpdate(bool unscaled)
    {
        if(_useUnscaledDeltatime != unscaled)
        {
            _useUnscaledDeltatime = unscaled;
            if(null != _fx_element)
            {
                _fx_element.SetUnscaledUpdate(unscaled);
            }
        }
    }

    /// <summary>
    /// Unpauses only if currently paused, and does so even in unscaled mode, unlike OnActorPause.
    /// </summary>
    private void OnActorDie(Transform ownerTR)
    {
        if (false == IsSameOwnerTR(ownerTR))
            return;

        if(_pause == true)
        {
            _pause = false;
            _fx_element.SetPause(false);
        }
    }

    /// <summary>
    /// A destroyed owner compares equal to null under Unity's overloaded equality, so it never
    /// matches.
    /// </summary>
    private bool IsSameOwnerTR(Transform ownerTR)
    {
        if (_current_effect == null)
            return false;

        if(_current_effect._owner_transform == null)
        {
            return false;
        }

        if(_current_effect._owner_transform != ownerTR)
            return false;

        return true;
    }

    /// <summary>
    /// Stores the position and direction that BGEffect.Init applies. With no owner, actor pause and
    /// death events are ignored, and scale 1 with no mirroring is used.
    /// </summary>
    public void Init_BGEffect(Vector3 vPosition, Vector3 vDirection)
    {
        BGEffect effect = (BGEffect)_effectType[(int)FX_EFFECT_TYPE.BGEffect];
        effect._fx_transform = this._fx_transform;

        effect._position = vPosition;
        effect._direction = vDirection;

        _current_effect = effect;
        InitBase(1, false, false, false);
    }

    /// <summary>
    /// Leaves the transform as spawned; with no owner and scale 1, only the life time and the
    /// elements run.
    /// </summary>
    public void Init_Default()
    {
        DefaultEffect effect = (DefaultEffect)_effectType[(int)FX_EFFECT_TYPE.Default];

        _current_effect = effect;
        InitBase(1, false, false, false);
    }

    /// <summary>
    /// Like Init_BGEffect, but keeps the owner so actor events apply, and mirrors the effect when
    /// Helper_Effect reports the owner as mirrored.
    /// </summary>
    public void Init_NonTarget(Transform ownerTR, Vector3 vPosition, Vector3 vDirection, bool isActorPause)
    {
        NonTargetEffect effect = (NonTargetEffect)_effectType[(int)FX_EFFECT_TYPE.NonTarget];
        effect._owner_transform = ownerTR;
        effect._fx_transform = this._fx_transform;

        effect._position = vPosition;
        effect._direction = vDirection;

        _current_effect = effect;

        bool isMirror = Helper_Effect.IsMirroredActorTR(ownerTR);
        InitBase(1, false, isMirror, isActorPause);
    }

    /// <summary>
    /// Resolves the bone from the owner, the given bone and fireInfo.eBoneType, then stores
    /// fireInfo for FXEffectMgr.InitializeEffect and the per-frame UpdatePosition. An ATTACH type
    /// makes FXElement ignore model_scale and skip flipping the local x scale when mirroring.
    /// </summary>
    public void Init_Normal(Transform ownerTR, Transform targetBoneTR, float model_scale, bool isActorPause, ref FireEffectInfo fireInfo)
    {
        NormalEffect effect = (NormalEffect)_effectType[(int)FX_EFFECT_TYPE.Normal];
        effect._owner_transform = ownerTR;
        effect._fx_transform = this._fx_transform;
        effect._target_bone_transform = Helper_Effect.GetBoneTR(ownerTR, targetBoneTR, fireInfo.eBoneType);
        effect._fire_info = fireInfo;

        _current_effect = effect;

        bool isAttached = fireInfo.eEffectAttachType == EFFECT_ATTACH_TYPE.ATTACH ? true : false;
        bool isMirror = Helper_Effect.IsMirroredActorTR(ownerTR);
        InitBase(model_scale, isAttached, isMirror, isActorPause);
    }


    class BGEffect : EffectBase
    {

        public Vector3 _position;
        public Vector3 _direction;

        public override void Init()
        {
            // Applied once in Init; Update does nothing, so the effect stays where it was put.
            _fx_transform.position = _position;
            _fx_transform.forward = _direction;
        }

        public override void Release()
        {
        }

        public override void Update()
        {
        }
    }

    class DefaultEffect : EffectBase
    {
        public override void Init()
        {
        }

        public override void Release()
        {
        }

        public override void Update()
        {
        }
    }

    class NonTargetEffect : EffectBase
    {
        public Vector3     _position;
        public Vector3     _direction;

        public override void   Init()
        {
            _fx_transform.position = _position;
            _fx_transform.forward = _direction;
        }

        public override void    Release()
        {
            // Dropping the owner makes IsSameOwnerTR fail after release.
            _owner_transform = null;
        }

        public override void Update()
        {
        }
    }

    class NormalEffect : EffectBase
    {
        public Transform _target_bone_transform;
        public FireEffectInfo _fire_info;

        public override void Init()
        {
            // Placement and per-frame following are both passed to FXEffectMgr with the same
            // transforms and fire info.
            FXEffectMgr.InitializeEffect(_owner_transform, _target_bone_transform, _fx_transform, ref _fire_info);
        }

        public override void Release()
        {
            _owner_transform = null;
        }

        public override void Update()
        {
            FXEffectMgr.UpdatePosition(_owner_transform, _target_bone_transform, _fx_transform, ref _fire_info);
        }
    }
}

public partial class FXElement
{
    /// <summary>
    /// The effect root whose local scale SetScale and SetMirroring rewrite.
    /// </summary>
    private Transform    _fxTransform;
    public static bool DEFAULT_EFFECT_MIRROR = false;
    private Vector3      _defaultScale = Vector3.one;                          // 기본 크기
    /// <summary>
    /// Starts at 1, so a first SetScale(1) changes nothing and the prefab scale stays.
    /// </summary>
    private float        _scale    = 1.0f;                                     // 스크립트에서 시전자에 곱해지는 스케일 값

    /// <summary>
    /// Handed to the units before it is advanced, so the first Update passes 0.
    /// </summary>
    private float        _elapseTime;                                          // Animation 제어를 위함
    private bool         _pause;                                               // Pause 여부 (기존 시전자의 Pause 값과 같이 감)

    private bool       _mirror = DEFAULT_EFFECT_MIRROR;                                     // 미러링 (현재 시전자에만 대응)
    private bool         _hide;                                                // 스크립트 강제 하이드 여부

    enum ElementUnitType
    {
        Animator = 0,
        AnimationSpriteSheet,
        AnimationScrollTexture,
        ParticleSystem,
        TrailRenderer,
        BillBoard,
        End
    };

    /// <summary>
    /// Indexed by ElementUnitType; Awake fills every slot, so the loops below expect no null
    /// entries.
    /// </summary>
    private ElementUnitBase[] element_units = new ElementUnitBase[(int)ElementUnitType.End];

    /// <summary>
    /// Each unit scans the effect once here and keeps its own component lists, so components added
    /// later are not seen.
    /// </summary>
    public void Awake(GameObject ownerGO)
    {
        _fxTransform = ownerGO.transform;
        element_units[(int)ElementUnitType.Animator] = new ElementUnit_Animator();
        element_units[(int)ElementUnitType.AnimationSpriteSheet] = new ElementUnit_AnimationSpriteSheet();
        element_units[(int)ElementUnitType.AnimationScrollTexture] = new FXElement_AnimationScrollTexture();
        element_units[(int)ElementUnitType.ParticleSystem] = new FXElement_ParticleSystem();
        element_units[(int)ElementUnitType.TrailRenderer] = new FXElement_TrailRenderer();
        element_units[(int)ElementUnitType.BillBoard] = new FXElement_BillBoard();

        for (int i = 0, iMax = element_units.Length; i < iMax; i++)
        {
            element_units[i].Listup(ownerGO);
        }

        // Captured after the scan as the base that SetScale multiplies; for example, a prefab
        // scale of (2,2,2) with scale 1.5 gives (3,3,3).
        _defaultScale = ownerGO.transform.localScale;
    }

    /*
     * 초기화 : 기본 정보를 갱신하고 초기화함                                                                   
     */
    public void Init(float scale, bool isAttached, bool mirror, bool pause)
    {
        // Pause follows the caller's requested start state, matching the value FXEffect.InitBase
        // stores.
        _elapseTime = 0;
        SetPause(pause);
        // Attached effects always use 1, whatever scale the caller passes.
        SetScale(isAttached ? 1f : scale);
        // Runs after SetScale, so the mirror flip applies to the freshly scaled x.
        SetMirroring(isAttached, mirror);
        SetHideRenderer(false);
    }

    public void SetUnscaledUpdate(bool unscaled)
    {
        for (int i = 0, iMax = element_units.Length; i < iMax; i++)
        {
            element_units[i].SetUnscaledUpdate(unscaled);
        }        
    }

    /*
     * 슬롯별 업데이트 
     */
    public void Update(float fDeltaTime)
    {
        // Animator, particle and trail units act here only in unscaled mode, recomputing speeds
        // because Time.timeScale may change. Sprite sheet and scroll texture units are stepped
        // with the accumulated time every frame.
        for (int i = 0, iMax = element_units.Length; i < iMax; i++)
        {
            element_units[i].Update(_elapseTime);
        }

        _elapseTime += fDeltaTime;

    }

    /*
     * 이펙트 Pause 여부
     */
    public void SetPause(bool pause)
    {
        // Units are told only on a change; _pause starts false, so Init with pause false sends
        // them nothing.
        if (_pause != pause)
        {
            _pause = pause;

            for (int i = 0, iMax = element_units.Length; i < iMax; i++)
            {
                element_units[i].SetPauseElement(pause);
            }
        }
    }

    /*
     * 이펙트 Scale (ex, 이펙트 10% 키우기)
     */
    public void SetScale(float scale)
    {
	    // Rebuilt from _defaultScale each time, so repeated calls do not compound.
	    if (_scale != scale)
	    {
            _scale = scale;

            Vector3 v = new Vector3(_scale, _scale, _scale);
            v.x *= _defaultScale.x;
            v.y *= _defaultScale.y;
            v.z *= _defaultScale.z;
            // Keeps the sign of the current x scale, so a mirror flip applied earlier survives
            // when SetScale runs after SetMirroring.
            if (_fxTransform.localScale.x * v.x < 0)
            {
                v.x = -v.x;
            }
            _fxTransform.localScale = v;
            
            for (int i = 0, iMax = element_units.Length; i < iMax; i++)
            {
                // Units get the raw factor, not the default-scaled vector.
                element_units[i].SetScale(scale);
            }
        }
    }

    /*
     * 미러링 (ex, 이펙트 좌우 반전)
     */
    private void SetMirroring(bool isAttached, bool isMirror)
    {
	    // Acts only on a change. Turning mirroring on multiplies the current x by -1 in place;
	    // attached effects keep their scale, and only the units are told.
	    if (_mirror != isMirror)
	    {
            _mirror = isMirror;

            if (!isAttached)
            {
                Vector3 vScale = _fxTransform.localScale;
                vScale.x *= _mirror == true? -1f : 1f;
                _fxTransform.localScale = vScale;
            }

            for (int i = 0, iMax = element_units.Length; i < iMax; i++)
            {
                element_units[i].SetMirror(isMirror);
            }
	    }
    }

    /*
     * 이펙트 Renderer Off ( ex, 시전자가 근거리 공격이 성공해서 이펙트가 사라지도록 동기화 할 때 사용 )
     */
    public void SetHideRenderer(bool isHide)
    {
        // Forwards changes only; Init always passes false, which reaches the units only if they
        // were hidden before.
        if (_hide != isHide)
        {
            _hide = isHide;

            for (int i = 0, iMax = element_units.Length; i < iMax; i++)
            {
                element_units[i].SetHideRenderer(isHide);
            }
        }
    }

    abstract partial class ElementUnitBase
    {
        /// <summary>
        /// Listup must run before any other call, because each unit builds its lists there;
        /// FXElement calls it from Awake.
        /// </summary>
        public abstract void Listup(GameObject ownerGO);
        public abstract void Init();
        protected abstract void SetUnscaled(bool unscaled);
        public abstract void Update(float fElapseTime);
        public abstract void SetScale(float scale);
        public abstract void SetMirror(bool mirror);
        protected abstract void SetPause(bool pause);
        public abstract void SetHideRenderer(bool hide);

        public void SetUnscaledUpdate(bool unscaled)
        {
            // Stored before the override runs, so speed lookups inside SetUnscaled see the new
            // mode; SetPauseElement follows the same order.
            isUnscaledUpdate = unscaled;
            SetUnscaled(unscaled);
        }

        public bool isUnscaledUpdate { get; private set; }

        public void SetPauseElement(bool _pause)
        {
            pause = _pause;
            SetPause(_pause);
        }

        public bool pause { get; private set; }

        /// <summary>
        /// Speed that keeps real-time pace whatever Time.timeScale is.
        /// </summary>
        protected float GetUnscaleSpeed(float defaultSpeed)
        {
            // For example, timeScale 0.5 turns speed 1 into 2, cancelling the slowdown; a
            // timeScale of 0 returns the default unchanged rather than dividing.
            return (Time.timeScale > 0f) ? defaultSpeed / Time.timeScale : defaultSpeed;
        }

        /// <summary>
        /// Unscaled mode wins over pause. A paused unit gets a flat 0.05 whatever its default, so a
        /// particle system authored at 2 also drops to 0.05.
        /// </summary>
        protected float GetSpeed(float defaultSpeed)
        {
            if (isUnscaledUpdate)
                return GetUnscaleSpeed(defaultSpeed);

            if (pause)
            {
                return 0.05f;
            }

            return defaultSpeed;
        }
    }

    class FXElement_TrailRenderer : ElementUnitBase
    {
        /// <summary>
        /// Holds every renderer under the effect, not only trails, so hiding through any unit
        /// toggles them all.
        /// </summary>
        private Renderer[] renderer;

        /// <summary>
        /// Keeps the authored widths and time, so scale and speed changes are computed from them
        /// and never from already-changed values.
        /// </summary>
        class PolTrail
        {
            public TrailRenderer trail_renderer;
            public float default_min_size;
            public float default_max_size;
            public float default_time;

            public PolTrail(TrailRenderer _trailRenderer)
            {
                trail_renderer = _trailRenderer;
                default_min_size = trail_renderer.startWidth;
                default_max_size = trail_renderer.endWidth;
                default_time = trail_renderer.time;
            }
        }

        private List<PolTrail> unit_list = new List<PolTrail>();

        public override void Listup(GameObject ownerGO)
        {
            unit_list.Clear();
            List<TrailRenderer> list = new List<TrailRenderer>();
            Helper_Effect.Listup<TrailRenderer>(ownerGO, ref list);
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    unit_list.Add(new PolTrail(list[i]));
                }
            }
            list = null;

            renderer = ownerGO.GetComponentsInChildren<Renderer>();
        }

        public override void Init()
        {
        }

        public override void Update(float fElapseTime)
        {
            // Only unscaled mode needs the time refreshed each frame, because there it depends on
            // Time.timeScale.
            if (isUnscaledUpdate)
            {
                UpdateAnimatorSpeed();
            }
        }

        protected override void SetUnscaled(bool unscaled)
        {
            UpdateAnimatorSpeed();
        }

        public override void SetMirror(bool mirror)		// 각 스킬 정책에 의존적이므로 virtual로 구분
        {
        }

        public override void SetScale(float scale)
        {
            for (int i = 0, iMax = unit_list.Count; i < iMax; ++i)
            {
                if (unit_list[i] != null && null != unit_list[i].trail_renderer)
                {
                    // For example, a start width of 0.2 at scale 1.5 becomes 0.3.
                    float minSize = unit_list[i].default_min_size * scale;
                    float maxSize = unit_list[i].default_max_size * scale;
                    unit_list[i].trail_renderer.startWidth = minSize;
                    unit_list[i].trail_renderer.endWidth = maxSize;
                }
            }
        }

        protected override void SetPause(bool pause)
        {
            UpdateAnimatorSpeed();
        }

        public override void SetHideRenderer(bool isHide)
        {
            if (renderer != null)
            {
                for (int i = 0, iMax = renderer.Length; i < iMax; ++i)
                {
                    if (null != renderer[i])
                    {
                        renderer[i].enabled = isHide == false;
                    }
                }
            }
        }     

        private void UpdateAnimatorSpeed()
        {
            for (int i = 0, iMax = unit_list.Count; i < iMax; ++i)
            {
                if (unit_list[i] != null && null != unit_list[i].trail_renderer)
                {
                    unit_list[i].trail_renderer.time = GetTrailRendererTime(unit_list[i].default_time);
                }
            }
        }

        /// <summary>
        /// Trail time is a duration, not a speed, so pause doubles it and the trail lasts twice as
        /// long. Unscaled mode uses the same division as speeds: 1 s at timeScale 0.5 becomes 2 s.
        /// </summary>
        private float GetTrailRendererTime(float defaultSpeed)
        {
            if (isUnscaledUpdate)
                return GetUnscaleSpeed(defaultSpeed);

            if (pause)
            {
                return defaultSpeed * 2f;
            }

            return defaultSpeed;
        }
    }

    class FXElement_ParticleSystem : ElementUnitBase
    {
        class PolParticle
        {
            public ParticleSystem particle_system;
            public Transform particleTR;
            public Quaternion default_rot;
            public float default_start_size;
            public float default_size;
            public float playback_speed;

            public ParticleSystemRenderer particle_system_renderer;

            public PolParticle(ParticleSystem _particle_system)
            {
                particle_system = _particle_system;
                // maxParticleSize is read from this renderer, so each listed system is expected to
                // have a ParticleSystemRenderer.
                particle_system_renderer = _particle_system.GetComponent<ParticleSystemRenderer>();
                particleTR = _particle_system.transform;
                default_rot = particleTR.rotation;
                default_start_size = particle_system.startSize;
                default_size = particle_system_renderer.maxParticleSize;
                playback_speed = particle_system.playbackSpeed;
            }
        }

        private Renderer[] renderer;
        private List<PolParticle> unit_list = new List<PolParticle>();

        public override void Listup(GameObject ownerGO)
        {
            unit_list.Clear();
            List<ParticleSystem> list = new List<ParticleSystem>();
            Helper_Effect.Listup<ParticleSystem>(ownerGO, ref list);
            for (int i = 0, iMax = list.Count; i < iMax; ++i)
            {
                unit_list.Add(new PolParticle(list[i]));
            }
            list = null;

            renderer = ownerGO.GetComponentsInChildren<Renderer>();
        }

        public override void Init()
        {
        }

        public override void Update(float fElapseTime)
        {
            if (isUnscaledUpdate)
            {
                UpdateAnimatorSpeed();
            }
        }

        protected override void SetUnscaled(bool unscaled)
        {
            UpdateAnimatorSpeed();
        }

        public override void SetMirror(bool mirror)		// 각 스킬 정책에 의존적이므로 virtual로 구분
        {

        }

        public override void SetScale(float scale)
        {
            for (int i = 0, iMax = unit_list.Count; i < iMax; ++i)
            {
                PolParticle unit = unit_list[i];
                if (unit != null && null != unit.particle_system_renderer)
                {
                    // Only start size is scaled, from the authored value; for example, 0.5 at
                    // scale 2 gives 1.
                    unit.particle_system.startSize = unit.default_start_size * scale;
                }
            }
        }

        protected override void SetPause(bool pause)
        {
            UpdateAnimatorSpeed();
        }

        public override void SetHideRenderer(bool isHide)
        {
            if (renderer != null)
            {
                for (int i = 0, iMax = renderer.Length; i < iMax; ++i)
                {
                    if (null != renderer[i])
                    {
                        renderer[i].enabled = isHide == false;
                    }
                }
            }
        }

        private void UpdateAnimatorSpeed()
        {
            for (int i = 0, iMax = unit_list.Count; i < iMax; ++i)
            {
                PolParticle unit = unit_list[i];
                if (unit != null && null != unit.particle_system)
                {
                    // Derived from the authored playback speed through GetSpeed: unchanged
                    // normally, divided by timeScale in unscaled mode, 0.05 when paused.
                    unit.particle_system.playbackSpeed = GetSpeed(unit.playback_speed);
                }
            }
        }
    }

    class FXElement_BillBoard : ElementUnitBase
    {
        private Renderer[] renderer;
        private List<BillboardLookAt> unit_list = new List<BillboardLookAt>();

        public override void Listup(GameObject ownerGO)
        {
            unit_list.Clear();
            // Fills unit_list directly with the BillboardLookAt components found.
            Helper_Effect.Listup<BillboardLookAt>(ownerGO, ref unit_list);

            renderer = ownerGO.GetComponentsInChildren<Renderer>();
        }

        public override void Init()
        {

        }

        public override void Update(float fElapseTime)
        {
        }

        protected override void SetUnscaled(bool unscaled)
        {
            
        }

        public override void SetScale(float scale)
        {
            
        }

        public override void SetMirror(bool mirror)		// 각 스킬 정책에 의존적이므로 virtual로 구분
        {
            // Only enabled billboards receive the flag; one that is disabled at that moment, for
            // example after becoming invisible, keeps its previous setting.
            for (int i = 0, iMax = unit_list.Count; i < iMax; ++i)
            {
                if (null != unit_list[i] && unit_list[i].enabled)
                {
                    unit_list[i].reverseScaleX = mirror;
                }
            }
        }

        protected override void SetPause(bool pause)
        {
        }

        public override void SetHideRenderer(bool isHide)
        {
            if (renderer != null)
            {
                for (int i = 0, iMax = renderer.Length; i < iMax; ++i)
                {
                    if (null != renderer[i])
                    {
                        renderer[i].enabled = isHide == false;
                    }
                }
            }
        }
    }

    class FXElement_AnimationScrollTexture : ElementUnitBase
    {
        Renderer[] renderer;
        List<AnimationScrollTexture> unit_list = new List<AnimationScrollTexture>();

        public override void Listup(GameObject ownerGO)
        {
            unit_list.Clear();
            Helper_Effect.Listup<AnimationScrollTexture>(ownerGO, ref unit_list);
            // SetSelfUpdate(false) is called on each item so that this unit drives it through
            // Update_Impl with FXElement's elapsed time.
            foreach (var item in unit_list)
            {
                item.SetSelfUpdate(false);

            }
            renderer = ownerGO.GetComponentsInChildren<Renderer>();
        }

        public override void Init()
        {
        }

        public override void Update(float fElapseTime)
        {
            // Passes the accumulated time, which FXEffect already slows while paused, so SetPause
            // needs no work here.
            for (int i = 0, iMax = unit_list.Count; i < iMax; ++i)
            {
                if (null != unit_list[i] && unit_list[i].enabled)
                {
                    unit_list[i].Update_Impl(fElapseTime);
                }
            }
        }

        protected override void SetUnscaled(bool unscaled)
        {
        }

        public override void SetScale(float scale)
        {
        }

        public override void SetMirror(bool mirror)		// 각 스킬 정책에 의존적이므로 virtual로 구분
        {
        }

        protected override void SetPause(bool pause)
        {
        }

        public override void SetHideRenderer(bool isHide)
        {
            if (renderer != null)
            {
                for (int i = 0, iMax = renderer.Length; i < iMax; ++i)
                {
                    if (null != renderer[i])
                    {
                        renderer[i].enabled = isHide == false;
                    }
                }
            }
        }
    }

    class ElementUnit_Animator : ElementUnitBase
    {
        private Renderer[] renderer;

        /// <summary>
        /// Pairs each Animator with an Animation on the same object, if there is one.
        /// </summary>
        class PolAnimator
        {
            public Animator animator;
            public Animation animation;
            public AnimationState animationState;

            public PolAnimator(Animator _animator)
            {
                if (null != _animator)
                {
                    animator = _animator;
                    animation = _animator.gameObject.GetComponent<Animation>();
                    if (null != animation)
                    {
                        // Looks up the state named after the object, since Component.name returns
                        // the GameObject's name; Init skips entries where no state was stored.
                        animationState = animation[animation.name];
                    }
                }
            }
        }

        private List<PolAnimator> unit_list = new List<PolAnimator>();

        public override void Listup(GameObject ownerGO)
        {
            unit_list.Clear();
            List<Animator> animatorList = new List<Animator>();
            Helper_Effect.Listup<Animator>(ownerGO, ref animatorList);
            for (int i = 0, iMax = animatorList.Count; i < iMax; ++i)
            {
                unit_list.Add(new PolAnimator(animatorList[i]));
            }
            animatorList = null;

            renderer = ownerGO.GetComponentsInChildren<Renderer>();
        }

        /// <summary>
        /// Rewinds each found animation state to its start.
        /// </summary>
        public override void Init()
        {
            // 애니메이션 초기화
            for (int i = 0, iMax = unit_list.Count; i < iMax; ++i)
            {
                if (unit_list[i] != null && null != unit_list[i].animationState)
                {
                    unit_list[i].animationState.normalizedTime = 0;
                }
            }
        }

        protected override void SetUnscaled(bool unscaled)
        {
            UpdateAnimatorSpeed();
        }

        public override void Update(float fDeltaTime)
        {
            if (isUnscaledUpdate)
            {
                UpdateAnimatorSpeed();
            }
        }

        public override void SetScale(float scale)
        {

        }

        public override void SetMirror(bool mirror)		// 각 스킬 정책에 의존적이므로 virtual로 구분
        {

        }

        protected override void SetPause(bool pause)
        {
            UpdateAnimatorSpeed();
        }

        public override void SetHideRenderer(bool isHide)
        {
            if (renderer != null)
            {
                for (int i = 0, iMax = renderer.Length; i < iMax; ++i)
                {
                    if (null != renderer[i])
                    {
                        renderer[i].enabled = isHide == false;
                    }
                }
            }
        }

        private void UpdateAnimatorSpeed()
        {
            // One speed for all animators from a base of 1: 1 normally, 1/timeScale in unscaled
            // mode, 0.05 when paused.
            float speed = GetSpeed(1f);
            for (int i = 0, iMax = unit_list.Count; i < iMax; ++i)
            {
                if (unit_list[i] != null && null != unit_list[i].animator)
                {
                    unit_list[i].animator.speed = speed;
                }
            }
        }
    }

    class ElementUnit_AnimationSpriteSheet : ElementUnitBase
    {
        Renderer[] renderer;
        List<AnimationSpriteSheet> unit_list = new List<AnimationSpriteSheet>();

        public override void Listup(GameObject ownerGO)
        {
            unit_list.Clear();
            // Like the scroll texture unit, it takes over updating by calling SetSelfUpdate(false)
            // on each item.
            Helper_Effect.Listup<AnimationSpriteSheet>(ownerGO, ref unit_list);
            foreach (var item in unit_list)
            {
                item.SetSelfUpdate(false);
            }
            renderer = ownerGO.GetComponentsInChildren<Renderer>();
        }

        public override void Init()
        {

        }

        public override void Update(float fElapseTime)
        {
            // Gets the accumulated time; pause comes from FXEffect slowing the delta to 5%, which
            // is why SetPause is empty.
            for (int i = 0, iMax = unit_list.Count; i < iMax; ++i)
            {
                if (null != unit_list[i] && unit_list[i].enabled)
                {
                    unit_list[i].Update_Impl(fElapseTime);
                }
            }
        }

        protected override void SetUnscaled(bool unscaled)
        {
        }

        public override void SetScale(float scale)
        {
        }

        public override void SetMirror(bool mirror)		// 각 스킬 정책에 의존적이므로 virtual로 구분
        {
        }

        protected override void SetPause(bool pause)
        {
        }

        public override void SetHideRenderer(bool isHide)
        {
            if (renderer != null)
            {
                for (int i = 0, iMax = renderer.Length; i < iMax; ++i)
                {
                    if (null != renderer[i])
                    {
                        renderer[i].enabled = isHide == false;
                    }
                }
            }
        }
    }
}
