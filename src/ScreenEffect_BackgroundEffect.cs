/*
 * Darkens the scene and shows a named background effect in front of the main camera. Execute fades
 * RenderSettings.ambientIntensity to 0, then hides the backgroundGroup objects and loads the
 * effect, which a coroutine keeps in front of the camera. Undo removes the effect, shows the group
 * again and fades intensity back to the stored default. ApplyDefault does the same restore at
 * once. Its ignore flag is IgnoreDarkChange, so ScreenEffectObserver leaves ambient light alone
 * while this effect runs.
 */
using UnityEngine;
using System.Collections;

public sealed partial class ScreenEffect_BackgroundEffect : ScreenEffectProcess
{
    #region Variables
    /// <summary>
    /// World units along the camera's forward axis, kept as depth by OnMoveEffectProcess.
    /// </summary>
    private const float BG_EFFECT_DISTANCE = 60f; // 배경 이펙트와 카메라와의 거리
    /// <summary>
    /// Effect scale is orthographicSize times this, e.g. size 10 gives a uniform scale of 1.75.
    /// </summary>
    private const float MUL_EFFECT_SCALE = 0.175f; // 배경 이펙트 크기 비율(곱)
    public string effectName = null;
    public GameObject[] backgroundGroup = null;

    private Transform _bgEffect = null;

    private IEnumerator _moveEffectProcess = null;
    #endregion // Variables

    #region Constructors
    public ScreenEffect_BackgroundEffect() : base(ScreenEffectType.BackgroundEffect)
    { }
    #endregion // Constructors

    public override ScreenEffectFlag GetCurIgnoreFlag()
    {
        return ScreenEffectFlag.IgnoreDarkChange;
    }

    #region Functions
    protected override void ApplyDefault()
    {
        RenderSettings.ambientIntensity = _defaultAmbientValue.ambientIntensity;

        ReleaseBGEffect();
        SetVisible_BackgroundGroup(true);

        // The group is dropped after being shown again, so every new Execute needs a fresh
        // backgroundGroup.
        backgroundGroup = null;
    }

    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        float _start_intensity = RenderSettings.ambientIntensity;
        float _factor = 0f;

        while (_factor < 1f)
        {
            // Breaking out still falls through to hiding the group and loading the effect, with
            // intensity left wherever the fade stopped.
            if (IsFlag(ScreenEffectFlag.IgnoreBackgroundEffect))
                break;

            // _trans_speed is 1 / transTime, e.g. transTime 0.5 gives 2, so the factor reaches 1
            // after about 0.5 s of scaled time. Clamping makes the last step land exactly on 0.
            _factor += Time.deltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            RenderSettings.ambientIntensity = ExtendMath.Lerp(_start_intensity, 0f, _factor);
            yield return null;
        }

        SetVisible_BackgroundGroup(false);

        LoadBGEffect();
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        // Undo restores visibility at once and fades only the lighting.
        ReleaseBGEffect();
        SetVisible_BackgroundGroup(true);
        
        backgroundGroup = null;

        // The fade starts from the current intensity, so an undo that interrupts a half-done
        // execute continues from that point.
        float _start_intensity = RenderSettings.ambientIntensity;
        float _factor = 0f;

        while(_factor < 1f)
        {
            if (IsFlag(ScreenEffectFlag.IgnoreBackgroundEffect))
                break;

            _factor += Time.deltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            RenderSettings.ambientIntensity = ExtendMath.Lerp(_start_intensity, _defaultAmbientValue.ambientIntensity, _factor);
            yield return null;
        }
    }

    private void SetVisible_BackgroundGroup(bool _is_on)
    {
        if (null != backgroundGroup)
        {
            for (int i = 0, _length = backgroundGroup.Length; i < _length; ++i)
            {
                if (null != backgroundGroup[i])
                    backgroundGroup[i].SetActive(_is_on);
            }
        }
    }

    private void ReleaseBGEffect()
    {
        StopMoveEffectProcess();

        // Release is only attempted on an active object, and any exception from it is swallowed.
        // _bgEffect is cleared in every case.
        if (null != _bgEffect && _bgEffect.gameObject.activeSelf)
        {
            try
            {
                FXEffect _fx = _bgEffect.GetComponentInChildren<FXEffect>();
                if (_fx != null)
                {
                    _fx.Release();
                }
            }
            catch (System.Exception)
            {
            }
        }

        _bgEffect = null;
    }

    /// <summary>
    /// 배경 이펙트를 카메라 정면 BG_EFFECT_DISTANCE 거리에 카메라를 향하게 띄우고, 카메라를 따라가게 한다.
    /// </summary>
    private void LoadBGEffect()
    {
        // Only one background effect is kept, so any previous one is released before loading.
        ReleaseBGEffect();

        if (string.IsNullOrEmpty(effectName) || null == Camera.main)
            return;

        GameObject _effect_object = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT + "/" + effectName);
        if (null == _effect_object)
            return;

        Transform _camera_transform = Camera.main.transform;
        _bgEffect = _effect_object.transform;
        // The effect is placed BG_EFFECT_DISTANCE ahead of the camera and turned to face back
        // toward it.
        _bgEffect.position = _camera_transform.position + _camera_transform.forward * BG_EFFECT_DISTANCE;
        _bgEffect.forward = -_camera_transform.forward;

        FXEffect _fx = _effect_object.GetComponentInChildren<FXEffect>();
        if (null != _fx)
        {
            _fx.Init_BGEffect(_fx.transform.position, _bgEffect.forward);
        }

        _moveEffectProcess = OnMoveEffectProcess();
        CoroutinePool.Start(this, _moveEffectProcess);
    }

    private void StopMoveEffectProcess()
    {
        if (null != _moveEffectProcess)
        {
            CoroutinePool.Stop(_moveEffectProcess);
            _moveEffectProcess = null;
        }
    }

    private IEnumerator OnMoveEffectProcess()
    {
        // Camera.main is read once here. LoadBGEffect has already checked that it exists before
        // starting this coroutine.
        Transform _camera_transform = Camera.main.transform;
        if (null != _camera_transform)
        {
            // The loop ends when ReleaseBGEffect clears _bgEffect.
            while (null != _bgEffect)
            {   
                // 조정된 스케일
                float _scale = Camera.main.orthographicSize * MUL_EFFECT_SCALE;
                Vector3 _new_scale = new Vector3(_scale, _scale, _scale);

                // 카메라에서 같은 거리 유지
                Vector3 _camera_pos = _camera_transform.position;

                _bgEffect.forward = -_camera_transform.forward;
                
                Vector3 _dir = _bgEffect.position - _camera_pos;
                float _dist = _dir.magnitude;
                _dir.Normalize();

                float _dot = Vector3.Dot(_dir, _bgEffect.forward);

                // The offset is projected onto the camera's forward axis to keep the same depth
                // but recentre the effect. For example, after a 3-unit sideways camera move, dist
                // is about 60.07 and dot about -0.9988, so the effect is placed 60 units straight
                // ahead again.
                _bgEffect.position = _camera_pos + _bgEffect.forward * (_dist * _dot);
                _bgEffect.localScale = _new_scale;
                yield return null;
            }
        }
        // The handle is cleared so StopMoveEffectProcess does not act on a finished coroutine.
        _moveEffectProcess = null;
    }
    #endregion // Functions
}
