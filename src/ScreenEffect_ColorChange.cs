/*
 * Fades RenderSettings.ambientLight from its current colour to the public ambientLight on execute.
 * On undo it fades back to the colour stored by SetDefaultAmbientValue. ApplyDefault sets that
 * default at once.
 */
using UnityEngine;
using System.Collections;

public sealed class ScreenEffect_ColorChange : ScreenEffectProcess
{
    #region Variables
    public Color ambientLight;
    #endregion // Variables

    #region Constructors
    public ScreenEffect_ColorChange() : base(ScreenEffectType.ColorChange)
    { }
    #endregion // Constructors

    #region Functions
    protected override void ApplyDefault()
    {
        RenderSettings.ambientLight = _defaultAmbientValue.ambientLight;
    }

    protected override IEnumerator OnProcess_Execute(float _trans_speed)
    {
        // Starting from the live colour lets a new execute or undo continue smoothly from a
        // half-done fade.
        Color _start_color = RenderSettings.ambientLight;
        float _factor = 0f;

        while (_factor < 1f)
        {
            // A break leaves the ambient colour at its partial blend.
            if (IsFlag(ScreenEffectFlag.IgnoreColorChange))
                break;

            _factor += Time.deltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            RenderSettings.ambientLight = Color.Lerp(_start_color, ambientLight, _factor);
            yield return null;
        }
    }

    protected override IEnumerator OnProcess_Undo(float _trans_speed)
    {
        Color _start_color = RenderSettings.ambientLight;
        float _factor = 0f;

        while (_factor < 1f)
        {
            if (IsFlag(ScreenEffectFlag.IgnoreColorChange))
                break;

            // At the default speed of 100, the factor reaches 1 after about 0.01 s.
            _factor += Time.deltaTime * _trans_speed;
            _factor = _factor.Clamp01();

            RenderSettings.ambientLight = Color.Lerp(_start_color, _defaultAmbientValue.ambientLight, _factor);
            yield return null;
        }
    }
    #endregion // Functions
}
