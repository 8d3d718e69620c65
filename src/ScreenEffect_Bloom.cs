/*
 * Eases bloom intensity through the linked camera's controller. Execute starts from the intensity
 * of the tracked PostEffect_Bloom, or 0 if none is tracked. It asks the controller to apply bloom
 * at that value, then eases with EaseOutCirc toward a goal interpolated from 0 toward 2.5 by the
 * public intensity. Undo eases from the current value toward the goal for 0, then drops the
 * reference and stops the post effect.
 */
using System.Collections;
using UnityEngine;

public sealed class ScreenEffect_Bloom : PostEffectProcess
{
    #region Variables
    public float intensity = 0;
    private PostEffect_Bloom _usingEffect;
    #endregion // Variables

    #region Constructors
    public ScreenEffect_Bloom()
        : base( ScreenEffectType.Bloom)
    { }
    #endregion // Constructors

    #region Functions
    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        float _start_intensity;
        GetCurValue(out _start_intensity);

        float _goal_intensity;
        GetGoalValue(intensity, out _goal_intensity);

        ScreenPostEffectController _controller = base.GetCurPostEffectController();

        // With no linked camera there is no effect to drive, and the loop only spends its time.
        _usingEffect = (null != _controller ? _controller.ApplyPostEffect_Bloom(_start_intensity, 1f) : null);

        float _factor = 0f;
        while(_factor < 1f)
        {
            // A break leaves bloom at its partial value during execute. During undo, it skips
            // straight to stopping the effect.
            if (IsFlag(ScreenEffectFlag.IgnoreBloom))
                break;

            _factor += Time.deltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            if(null != _usingEffect)
            {
                _usingEffect.intensity = ExtendMath.EaseOutCirc(_start_intensity, _goal_intensity, _factor);
            }
            yield return null;
        }
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        float _start_intensity;
        GetCurValue(out _start_intensity);

        float _goal_intensity;
        GetGoalValue(0f, out _goal_intensity);

        float _factor = 0f;
        while(_factor < 1f)
        {
            if (IsFlag(ScreenEffectFlag.IgnoreBloom))
                break;

            _factor += Time.deltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            if (null != _usingEffect)
            {
                _usingEffect.intensity = ExtendMath.EaseOutCirc(_start_intensity, _goal_intensity, _factor);
            }
            yield return null;
        }

        // Clearing the reference makes the next Execute start from 0.
        _usingEffect = null;
        StopCurPostEffect();
    }

    private void GetCurValue(out float _intensity)
    {
        if (null != _usingEffect)
            _intensity = _usingEffect.intensity;
        else
            _intensity = 0f;
    }

    /// <summary>
    /// The parameter is the user's 0-based strength, not the time factor used in the loops.
    /// </summary>
    private void GetGoalValue(float _factor, out float _intensity)
    {
        _intensity = ExtendMath.Lerp(0f, 2.5f, _factor);
    }
    #endregion // Functions
}
