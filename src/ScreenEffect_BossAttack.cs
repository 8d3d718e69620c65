/*
 * Shakes the main camera around _movingCameraPos. Each execute frame adds a random x/y offset
 * inside a circle of radius shakePower and passes the result through EnvScrollCamera.GetViewPos.
 * Undo does the same with the radius shrinking linearly to 0. Both loops use unscaledDeltaTime, so
 * the shake advances even when timeScale is 0. ApplyDefault puts the camera straight back on
 * _movingCameraPos.
 */
using System;
using System.Collections;
using UnityEngine;

public sealed class ScreenEffect_BossAttack : ScreenEffectProcess
{
    #region Variables
    public float shakePower = 0f;
    #endregion // Variables

    #region Constructors
    public ScreenEffect_BossAttack() : base(ScreenEffectType.BossAttack)
    { }
    #endregion // Constructors

    #region Functions
    protected override void ApplyDefault()
    {
        if (null != Camera.main)
        {
            // This restore bypasses GetViewPos, unlike the shake loops.
            Camera.main.transform.position = ScreenEffectProcess._movingCameraPos;
        }
    }

    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        if (null == Camera.main)
            yield break;

        Transform _camera_transform = Camera.main.transform;

        float _factor = 0f;
        while(_factor < 1f)
        {
            // If the flag is set, the loop stops and the camera stays at its last shaken position.
            if (IsFlag(ScreenEffectFlag.IgnoreCameraShake))
                break;

            _factor += Time.unscaledDeltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            Vector2 _shake_pos = UnityEngine.Random.insideUnitCircle * shakePower;
            // Only x and y are shaken, and z is kept from _movingCameraPos.
            Vector3 _camera_pos = ScreenEffectProcess._movingCameraPos;
            _camera_pos.x += _shake_pos.x;
            _camera_pos.y += _shake_pos.y;

            _camera_transform.position = EnvScrollCamera.GetViewPos(_camera_pos);
            yield return null;
        }
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        if (null == Camera.main)
            yield break;

        Transform _camera_transform = Camera.main.transform;

        float _factor = 0f;
        while (_factor < 1f)
        {
            if (IsFlag(ScreenEffectFlag.IgnoreCameraShake))
                break;

            _factor += Time.unscaledDeltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            // The radius falls as the factor rises, e.g. shakePower 0.5 at factor 0.6 gives 0.2.
            // At factor 1 the offset is zero.
            Vector2 _shake_pos = UnityEngine.Random.insideUnitCircle * (shakePower * (1f - _factor));
            Vector3 _camera_pos = ScreenEffectProcess._movingCameraPos;
            _camera_pos.x += _shake_pos.x;
            _camera_pos.y += _shake_pos.y;

            _camera_transform.position = EnvScrollCamera.GetViewPos(_camera_pos);
            yield return null;
        }
    }
    #endregion // Functions
}
