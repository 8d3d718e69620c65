/*
 * Fades a sun shafts post effect in and out by animating its sun threshold color. Execute asks the
 * current controller to apply the effect, then eases the threshold from its present value toward a
 * gray chosen by intensity. Undo eases the threshold back to white and then stops the effect. The
 * _usingEffect field carries the applied component from Execute to Undo.
 */
using UnityEngine;
using System.Collections;

public sealed class ScreenEffect_SunShafts : PostEffectProcess
{
    public float intensity;
    public Transform caster;

    private PostEffect_SunShafts _usingEffect;

    public ScreenEffect_SunShafts()
        :
        base(ScreenEffectType.SunShafts)
    {
    }

    //PostEffectProcess Functions.
    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        Color _start_threshold;
        // The threshold is read before the effect is applied, so a first run starts from white and
        // a repeated run continues from the held effect's threshold.
        this.GetCurValue(out _start_threshold);

        Color _goal_threshold;
        GetGoalSunThreshold(this.intensity, out _goal_threshold);

        ScreenPostEffectController _controller = this.GetCurPostEffectController();
        // The 2.0f here is the shafts intensity; this.intensity sets only the threshold goal.
        _usingEffect = (null != _controller) ? _controller.ApplyPostEffect_SunShafts(_start_threshold, this.caster, 2.0f) : null;

        float _factor = 0.0f;
        while (1.0f > _factor)
        {
            if (ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreSunShafts))
            {
                break;
            }

            _factor += Time.deltaTime * _trans_speed;
            _factor = ExtendMath.Clamp01(_factor);

            if (null != _usingEffect)
            {
                float _t = ExtendMath.EaseOutCirc(0.0f, 1.0f, _factor);
                _usingEffect.sunThreshold = Color.Lerp(_start_threshold, _goal_threshold, _t);
            }

            yield return null;
        }
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        Color _start_threshold;
        this.GetCurValue(out _start_threshold);

        Color _goal_threshold;
        GetGoalSunThreshold(0.0f, out _goal_threshold);

        float _factor = 0.0f;
        while (1.0f > _factor)
        {
            if (ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreSunShafts))
            {
                break;
            }

            _factor += Time.deltaTime * _trans_speed;
            _factor = ExtendMath.Clamp01(_factor);

            if (null != _usingEffect)
            {
                float _t = ExtendMath.EaseOutCirc(0.0f, 1.0f, _factor);
                _usingEffect.sunThreshold = Color.Lerp(_start_threshold, _goal_threshold, _t);
            }

            yield return null;
        }

        // This runs after a normal finish and after the IgnoreSunShafts break alike, so the effect
        // is stopped on both paths.
        _usingEffect = null;
        this.StopCurPostEffect();
    }

    private void GetCurValue(out Color _sun_threshold)
    {
        if (null != _usingEffect)
        {
            _sun_threshold = _usingEffect.sunThreshold;
        }
        else
        {
            _sun_threshold = Color.white;
        }
    }

    private void GetGoalSunThreshold(float _factor, out Color _sun_threshold)
    {
        // Color.Lerp clamps its factor, so intensity 0.5 gives mid gray (0.5, 0.5, 0.5, 1),
        // anything at or above 1 gives black, and 0 gives white.
        _sun_threshold = Color.Lerp(Color.white, Color.black, _factor);
    }
}
