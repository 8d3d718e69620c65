/*
 * Eases blur size through the linked camera's controller. Execute takes the tracked
 * PostEffect_Blur's current blurSize as its start, or 0 when nothing is tracked, and has the
 * controller apply blur there. It then eases with EaseOutCirc toward a size interpolated from 0
 * toward 10 by the public intensity. Undo eases back toward the zero goal, forgets the effect and
 * stops it on the controller.
 */
using System.Collections;
using UnityEngine;

public sealed class ScreenEffect_Blur : PostEffectProcess
{
    #region Variables
    public float intensity = 0;
    private PostEffect_Blur _usingEffect;
    #endregion // Variables

    #region Constructors
    public ScreenEffect_Blur()
        : base( ScreenEffectType.Blur)
    { }
    #endregion // Constructors

    #region Functions
    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        float _start_size;
        GetCurValue(out _start_size);

        float _goal_size;
        GetGoalValue(intensity, out _goal_size);

        ScreenPostEffectController _controller = base.GetCurPostEffectController();

        // A null controller means no camera is linked. The loop then runs without changing
        // anything visible.
        _usingEffect = (null != _controller ? _controller.ApplyPostEffect_Blur(_start_size, 2) : null);

        float _factor = 0f;
        while (_factor < 1f)
        {
            if (IsFlag(ScreenEffectFlag.IgnoreBlur))
                break;

            _factor += Time.deltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            if (null != _usingEffect)
            {
                _usingEffect.blurSize = ExtendMath.EaseOutCirc(_start_size, _goal_size, _factor);
            }
            yield return null;
        }
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        float _start_size;
        GetCurValue(out _start_size);

        float _goal_size;
        GetGoalValue(0f, out _goal_size);

        float _factor = 0f;
        while (_factor < 1f)
        {
            // During undo, breaking skips the rest of the fade but still stops the post effect
            // below.
            if (IsFlag(ScreenEffectFlag.IgnoreBlur))
                break;

            _factor += Time.deltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            if (null != _usingEffect)
            {
                _usingEffect.blurSize = ExtendMath.EaseOutCirc(_start_size, _goal_size, _factor);
            }
            yield return null;
        }

        // Forgetting the effect here means the next Execute starts from size 0.
        _usingEffect = null;
        StopCurPostEffect();
    }

    private void GetCurValue(out float _size)
    {
        if (null != _usingEffect)
            _size = _usingEffect.blurSize;
        else
            _size = 0f;
    }

    private void GetGoalValue(float _factor, out float _size)
    {
        _size = ExtendMath.Lerp(0f, 10f, _factor);
    }
    #endregion // Functions
}
