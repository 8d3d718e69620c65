/*
 * Moves Unity's global Time.timeScale toward a target over several frames and back to 1 on Undo,
 * stopping early when the IgnoreSpeedChange flag is raised.
 */
using UnityEngine;
using System.Collections;

public sealed class ScreenEffect_SpeedChange : ScreenEffectProcess
{
    private float _timeScale = 0.1f;

    public ScreenEffect_SpeedChange()
        :
        base(ScreenEffectType.SpeedChange)
    {
    }

    //ScreenEffectProcess Functions.
    public float timeScale
    {
        get
        {
            return _timeScale;
        }
        set
        {
            // Keeps the target between 0.1 and 10; for example, setting 0 stores 0.1, so the game
            // is slowed but never paused.
            _timeScale = ExtendMath.Clamp(value, 0.1f, 10.0f);
        }
    }

    protected override void ApplyDefault()
    {
        Time.timeScale = 1.0f;
    }

    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        float _start_scale = Time.timeScale;
        float _factor = 0.0f;

        while (1.0f > _factor)
        {
            if (ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreSpeedChange))
            {
                break;
            }

            // Time.deltaTime is itself scaled by Time.timeScale, so the transition slows as time
            // slows: at _trans_speed 2 and a 0.016 frame, the factor grows 0.032 per frame at
            // scale 1 but only 0.0032 once the scale is 0.1.
            _factor += Time.deltaTime * _trans_speed;
            _factor = ExtendMath.Clamp01(_factor);

            Time.timeScale = ExtendMath.EaseOutQuart(_start_scale, this.timeScale, _factor);

            yield return null;
        }
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        float _start_scale = Time.timeScale;
        float _factor = 0.0f;

        while (1.0f > _factor)
        {
            if (ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreSpeedChange))
            {
                break;
            }

            _factor += Time.deltaTime * _trans_speed;
            _factor = ExtendMath.Clamp01(_factor);

            Time.timeScale = ExtendMath.EaseOutQuart(_start_scale, 1.0f, _factor);

            yield return null;
        }
    }
}
