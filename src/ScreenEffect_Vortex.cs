/*
 * Twists the screen with a vortex post effect by easing its angle from the current value to the
 * configured angle. On Undo it eases the angle back to zero and then stops the effect. The same
 * radius is passed for both axes, and _usingEffect carries the applied component from Execute to
 * Undo.
 */
using UnityEngine;
using System.Collections;

public sealed class ScreenEffect_Vortex : PostEffectProcess
{
    public float angle;
    public float radius;
    public Vector2 center;

    private PostEffect_Vortex _usingEffect;

    public ScreenEffect_Vortex()
        :
        base(ScreenEffectType.Vortex)
    {
    }

    //PostEffectProcess Functions.
    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        float _start_angle;
        // The start angle comes from the effect a previous Execute stored, or is 0 when none is
        // held, and is read before the controller is asked for the effect.
        this.GetCurValue(out _start_angle);

        ScreenPostEffectController _controller = this.GetCurPostEffectController();
        // The controller sets the angle to the target at once; the loop below overwrites it each
        // frame with the eased value.
        _usingEffect = (null != _controller) ? _controller.ApplyPostEffect_Vortex(this.angle, this.radius, this.radius, this.center.x, this.center.y) : null;

        float _factor = 0.0f;
        while (1.0f > _factor)
        {
            if (ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreVortex))
            {
                break;
            }

            _factor += Time.deltaTime * _trans_speed;
            _factor = ExtendMath.Clamp01(_factor);

            if (null != _usingEffect)
            {
                _usingEffect.angle = ExtendMath.EaseOutCirc(_start_angle, this.angle, _factor);
            }

            yield return null;
        }
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        float _start_angle;
        this.GetCurValue(out _start_angle);

        float _factor = 0.0f;
        while (1.0f > _factor)
        {
            if (ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreVortex))
            {
                break;
            }

            _factor += Time.deltaTime * _trans_speed;
            _factor = ExtendMath.Clamp01(_factor);

            if (null != _usingEffect)
            {
                _usingEffect.angle = ExtendMath.EaseOutCirc(_start_angle, 0.0f, _factor);
            }

            yield return null;
        }

        // This runs after a normal finish and after the IgnoreVortex break alike, so the effect is
        // stopped on both paths.
        _usingEffect = null;
        this.StopCurPostEffect();
    }

    private void GetCurValue(out float _angle)
    {
        if (null != _usingEffect)
        {
            _angle = _usingEffect.angle;
        }
        else
        {
            _angle = 0.0f;
        }
    }
}
