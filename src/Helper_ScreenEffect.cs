/*
 * Applies a screen effect from an animation event's _scfx_* values. Each Apply_* builds one
 * ScreenEffect_* object and hands it to Run. Run skips the effect when screen effects are off or
 * its ignore flag is set. Otherwise it copies the transition times and starts OnProcess as a
 * pooled coroutine. Effects overlap freely, and _processCount tracks how many are running.
 * Background effects are also kept in _bgEffects, so Stop_BGEffect can undo them all at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen Effect 관리 처리 클래스
/// 애님 이벤트의 연출 값(_scfx_*)대로 화면효과(ScreenEffect_*)를 걸었다가(전환-유지) 되돌린다(해제).
/// </summary>
public class Helper_ScreenEffect
{
    /// <summary>
    /// Together with BackGroundEffect_Counter, this gates Apply_BGEffect.
    /// </summary>
    public static bool BackGroundEffect_Enable;
    private static int BackGroundEffect_Counter = 3;

    private static readonly List<ScreenEffect_BackgroundEffect> _bgEffects = new List<ScreenEffect_BackgroundEffect>();

    /// <summary>
    /// 진행중인 효과 수. 하나도 없을 때의 카메라·조명이 효과들이 되돌아갈 기본값이 된다.
    /// </summary>
    private static int _processCount = 0;

    /// <summary>
    /// 전환(execute)과 유지(keep) 시간이 지나면 되돌린다(undo).
    /// </summary>
    private static IEnumerator OnProcess(AnimEventSaveInfo _info, ScreenEffectProcess _process)
    {
        // The count is tested before it is incremented, so defaults are recorded only when no
        // other effect is running. Recording them mid-effect would capture an already altered
        // camera or light.
        if (0 == _processCount++)
        {
            ScreenEffectProcess.SetDefaultCameraValue(Camera.main);
            ScreenEffectProcess.SetDefaultAmbientValue(RenderSettings.ambientIntensity, RenderSettings.ambientLight);
        }

        _process.Execute();
        yield return new WaitForSeconds(_info._scfx_time_execute_trans + _info._scfx_time_keep);

        // Undo starts only after both the execute transition and the keep time have passed.
        _process.Undo();
        yield return new WaitForSeconds(_info._scfx_time_undo_trans);

        // The count drops only after the undo transition ends. A new effect started during that
        // transition therefore does not re-record defaults.
        --_processCount;
    }

    private static void Run(AnimEventSaveInfo _info, ScreenEffectFlag _ignore_flag, ScreenEffectProcess _process)
    {
        if (false == ScreenEffectMgr.useScreenEffect || ScreenEffectProcess.IsFlag(_ignore_flag))
            return;

        // The transition times are copied onto the effect before the coroutine starts, so Execute
        // and Undo can read them.
        _process.transTime_Execute = _info._scfx_time_execute_trans;
        _process.transTime_Undo = _info._scfx_time_undo_trans;
        CoroutinePool.Start(typeof(Helper_ScreenEffect), OnProcess(_info, _process));
    }

    /// <summary>
    /// 카메라를 대상 본(+오프셋) 쪽으로 옮겼다가 되돌린다.
    /// </summary>
    public static void Apply_MoveCamera(ActorModelController _target, AnimEvent _animEvent)
    {
        Camera cam = Camera.main;
        if (null == cam || null == _target || null == _animEvent)
            return;

        Transform bone = _target.GetBone(BoneType.TypeToEnum(_animEvent.info._scfx_move_target_bone_name));
        ScreenEffect_Move effect = new ScreenEffect_Move();
        // The goal is the named bone's position, or the model's when the bone is missing, plus the
        // offset. z is kept at the camera's so only x and y move.
        effect.goalPos = ((null != bone) ? bone.position : _target.modelTransform.position) + _animEvent.info._scfx_move_target_bone_offsetPos;
        effect.goalPos.z = cam.transform.position.z;
        Run(_animEvent.info, ScreenEffectFlag.IgnoreCameraMove, effect);
    }

    public static void Apply_ZoomCamera(AnimEvent _animEvent)
    {
        if (null == Camera.main || null == _animEvent)
            return;

        ScreenEffect_Zoom effect = new ScreenEffect_Zoom();
        effect.zoomSize = _animEvent.info._scfx_zoom_size;
        Run(_animEvent.info, ScreenEffectFlag.IgnoreCameraZoom, effect);
    }

    public static void Apply_ShakeCamera(AnimEvent _animEvent)
    {
        if (null == Camera.main || null == _animEvent)
            return;

        ScreenEffect_Shake effect = new ScreenEffect_Shake();
        effect.shakePower = _animEvent.info._scfx_shake_power;
        Run(_animEvent.info, ScreenEffectFlag.IgnoreCameraShake, effect);
    }

    /// <summary>
    /// 게임 속도를 _scfx_speed 로 바꿨다가 1 로 되돌린다.
    /// </summary>
    public static void Apply_GameSpeed(AnimEvent _animEvent)
    {
        if (null == _animEvent)
            return;

        ScreenEffect_SpeedChange effect = new ScreenEffect_SpeedChange();
        // A speed of zero or less falls back to 1, leaving game speed unchanged.
        effect.timeScale = (0f < _animEvent.info._scfx_speed) ? _animEvent.info._scfx_speed : 1f;
        Run(_animEvent.info, ScreenEffectFlag.IgnoreSpeedChange, effect);
    }

    public static void Apply_ColorChange(AnimEvent _animEvent)
    {
        if (null == _animEvent)
            return;

        ScreenEffect_ColorChange effect = new ScreenEffect_ColorChange();
        effect.ambientLight = _animEvent.info._scfx_color;
        Run(_animEvent.info, ScreenEffectFlag.IgnoreColorChange, effect);
    }

    /// <summary>
    /// 배경 이펙트를 카메라 앞에 띄우고 유지 시간이 끝나면 지운다. 배경 오브젝트들은 그동안 숨긴다.
    /// </summary>
    public static void Apply_BGEffect(Camera _camera, AnimEvent _animEvent, List<GameObject> _backgrounds)
    {
        if (null == _animEvent || string.IsNullOrEmpty(_animEvent.info._scfx_bg_effect_name))
            return;
        // The effect is skipped only when the flag is off and the counter is at 0 or below.
        if (false == BackGroundEffect_Enable && BackGroundEffect_Counter <= 0)
            return;

        ScreenEffect_BackgroundEffect effect = new ScreenEffect_BackgroundEffect();
        effect.effectName = _animEvent.info._scfx_bg_effect_name;
        effect.backgroundGroup = (null != _backgrounds) ? _backgrounds.ToArray() : null;
        // The effect is listed before Run, so it is listed even when Run skips it.
        _bgEffects.Add(effect);
        Run(_animEvent.info, ScreenEffectFlag.IgnoreBackgroundEffect, effect);
    }

    /// <summary>
    /// 특수 스킬이 끝나면 띄워 둔 배경 이펙트를 모두 거둔다.
    /// </summary>
    public static void Stop_BGEffect(Actor _owner)
    {
        for (int i = 0; i < _bgEffects.Count; ++i)
        {
            // Each listed effect is undone and the list is emptied, including effects whose
            // coroutines have not yet reached their own undo.
            _bgEffects[i].Undo();
        }
        _bgEffects.Clear();
    }
}
