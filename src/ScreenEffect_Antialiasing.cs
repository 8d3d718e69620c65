/*
 * Turns antialiasing on through the linked camera's controller on execute and stops it on undo,
 * each within one frame. With no linked camera, both steps do nothing.
 */
using System.Collections;
using UnityEngine;

public sealed class ScreenEffect_Antialiasing : PostEffectProcess
{
    public ScreenEffect_Antialiasing()
        : base( ScreenEffectType.Antialiasing)
    { }

    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        ScreenPostEffectController _controller = base.GetCurPostEffectController();

        if (null != _controller)
            _controller.ApplyPostEffect_Antialiasing();

        yield return null;
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        base.StopCurPostEffect();

        yield return null;
    }
}
