using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen Effect 관리 처리 클래스
/// 애님 이벤트의 연출 값(_scfx_*)대로 전투 카메라·시간·조명을 바꿨다가(전환-유지-복귀) 되돌린다.
/// </summary>
public class Helper_ScreenEffect
{
    /// <summary>
    /// Holds members only.
    /// </summary>
    public static bool BackGroundEffect_Enable;
    private static int BackGroundEffect_Counter = 3;

    private static readonly List<GameObject> _bgEffects = new List<GameObject>();

    /// <summary>
    /// 전환(execute) 동안 0→1, 유지(keep), 복귀(undo) 동안 1→0 의 비율을 _apply 에 넘긴다.
    /// 게임 속도와 상관없이 실제 시간으로 흐른다.
    /// </summary>
    private static IEnumerator OnProcess(AnimEventSaveInfo _info, Action<float> _apply, Action _finish)
    {
        float t = 0f;
        while (t < _info._scfx_time_execute_trans)
        {
            t += Time.unscaledDeltaTime;
            _apply(Mathf.Clamp01(t / Mathf.Max(0.0001f, _info._scfx_time_execute_trans)));
            yield return null;
        }
        _apply(1f);

        t = 0f;
        while (t < _info._scfx_time_keep)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }

        t = 0f;
        while (t < _info._scfx_time_undo_trans)
        {
            t += Time.unscaledDeltaTime;
            _apply(1f - Mathf.Clamp01(t / Mathf.Max(0.0001f, _info._scfx_time_undo_trans)));
            yield return null;
        }
        _apply(0f);

        if (null != _finish)
            _finish();
    }

    private static void Run(AnimEventSaveInfo _info, ScreenEffectFlag _ignore_flag, Action<float> _apply, Action _finish = null)
    {
        if (false == ScreenEffectMgr.useScreenEffect || ScreenEffectProcess.IsFlag(_ignore_flag))
            return;

        CoroutinePool.Start(typeof(Helper_ScreenEffect), OnProcess(_info, _apply, _finish));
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
        Vector3 start = cam.transform.position;
        Vector3 goal = ((null != bone) ? bone.position : _target.modelTransform.position) + _animEvent.info._scfx_move_target_bone_offsetPos;
        goal.z = start.z;

        Run(_animEvent.info, ScreenEffectFlag.IgnoreCameraMove, f => cam.transform.position = Vector3.Lerp(start, goal, f));
    }

    public static void Apply_ZoomCamera(AnimEvent _animEvent)
    {
        Camera cam = Camera.main;
        if (null == cam || null == _animEvent)
            return;

        float start = cam.orthographicSize;
        float goal = _animEvent.info._scfx_zoom_size;
        Run(_animEvent.info, ScreenEffectFlag.IgnoreCameraZoom, f => cam.orthographicSize = Mathf.Lerp(start, goal, f));
    }

    public static void Apply_ShakeCamera(AnimEvent _animEvent)
    {
        Camera cam = Camera.main;
        if (null == cam || null == _animEvent)
            return;

        Vector3 center = cam.transform.position;
        float power = _animEvent.info._scfx_shake_power;
        Run(_animEvent.info, ScreenEffectFlag.IgnoreCameraShake, f =>
        {
            Vector2 r = UnityEngine.Random.insideUnitCircle * power * f;
            cam.transform.position = center + new Vector3(r.x, r.y, 0f);
        });
    }

    /// <summary>
    /// 게임 속도를 _scfx_speed 로 바꿨다가 1 로 되돌린다.
    /// </summary>
    public static void Apply_GameSpeed(AnimEvent _animEvent)
    {
        if (null == _animEvent)
            return;

        float goal = (0f < _animEvent.info._scfx_speed) ? _animEvent.info._scfx_speed : 1f;
        Run(_animEvent.info, ScreenEffectFlag.IgnoreSpeedChange, f => Time.timeScale = Mathf.Lerp(1f, goal, f), () => Time.timeScale = 1f);
    }

    public static void Apply_ColorChange(AnimEvent _animEvent)
    {
        if (null == _animEvent)
            return;

        Color start = RenderSettings.ambientLight;
        Color goal = _animEvent.info._scfx_color;
        Run(_animEvent.info, ScreenEffectFlag.IgnoreColorChange, f => RenderSettings.ambientLight = Color.Lerp(start, goal, f));
    }

    /// <summary>
    /// 배경 이펙트를 카메라 앞에 띄우고 유지 시간이 끝나면 지운다. 배경 오브젝트들은 그동안 숨긴다.
    /// </summary>
    public static void Apply_BGEffect(Camera _camera, AnimEvent _animEvent, List<GameObject> _backgrounds)
    {
        if (null == _animEvent || string.IsNullOrEmpty(_animEvent.info._scfx_bg_effect_name))
            return;
        if (false == BackGroundEffect_Enable && BackGroundEffect_Counter <= 0)
            return;

        GameObject effect = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT + "/" + _animEvent.info._scfx_bg_effect_name);
        if (null == effect)
            return;

        Vector3 basePos = (null != _camera) ? _camera.transform.position : Vector3.zero;
        effect.transform.position = basePos + _animEvent.info._scfx_bg_effect_offsetPos;
        _bgEffects.Add(effect);

        Run(_animEvent.info, ScreenEffectFlag.IgnoreBackgroundEffect, f =>
        {
            if (null != _backgrounds)
            {
                for (int i = 0; i < _backgrounds.Count; ++i)
                {
                    if (null != _backgrounds[i]) _backgrounds[i].SetActive(f < 1f);
                }
            }
        }, () => RemoveBGEffect(effect));
    }

    /// <summary>
    /// 특수 스킬이 끝나면 띄워 둔 배경 이펙트를 모두 지운다.
    /// </summary>
    public static void Stop_BGEffect(Actor _owner)
    {
        for (int i = _bgEffects.Count - 1; i >= 0; --i)
        {
            RemoveBGEffect(_bgEffects[i]);
        }
        _bgEffects.Clear();
    }

    private static void RemoveBGEffect(GameObject _effect)
    {
        _bgEffects.Remove(_effect);
        if (null != _effect)
            UnityEngine.Object.Destroy(_effect);
    }
}
