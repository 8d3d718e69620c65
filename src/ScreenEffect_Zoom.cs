/*
 * Zooms the main orthographic camera by easing Camera.main.orthographicSize to zoomSize, and on
 * Undo back to the size stored in ScreenEffectProcess._defaultCameraValue; ApplyDefault snaps
 * straight to that stored size.
 */
using UnityEngine;
using System.Collections;

public sealed class ScreenEffect_Zoom : ScreenEffectProcess
{
    public float zoomSize;

    public ScreenEffect_Zoom()
        :
        base(ScreenEffectType.Zoom)
    {
    }

    //ScreenEffectProcess Functions.
    protected override void ApplyDefault()
    {
        Camera.main.orthographicSize = ScreenEffectProcess._defaultCameraValue.orthographicSize;
    }

    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        // Starting from the live size lets a new zoom continue smoothly from wherever an earlier
        // or interrupted one stopped.
        float _start_size = Camera.main.orthographicSize;
        float _factor = 0.0f;

        while (1.0f > _factor)
        {
            // When IgnoreCameraZoom is raised, the loop ends early and the size stays at the last
            // eased value without snapping to zoomSize.
            if (ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreCameraZoom))
            {
                break;
            }

            _factor += Time.deltaTime * _trans_speed;
            _factor = ExtendMath.Clamp01(_factor);

            Camera.main.orthographicSize = ExtendMath.EaseOutQuart(_start_size, this.zoomSize, _factor);

            yield return null;
        }
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        float _start_size = Camera.main.orthographicSize;
        float _factor = 0.0f;

        while (1.0f > _factor)
        {
            if (ScreenEffectProcess.IsFlag(ScreenEffectFlag.IgnoreCameraZoom))
            {
                break;
            }

            _factor += Time.deltaTime * _trans_speed;
            _factor = ExtendMath.Clamp01(_factor);

            Camera.main.orthographicSize = ExtendMath.EaseOutQuart(_start_size, ScreenEffectProcess._defaultCameraValue.orthographicSize, _factor);

            yield return null;
        }
    }
}
