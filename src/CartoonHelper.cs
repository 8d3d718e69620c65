/*
 * Maps linear transition progress through an easing curve chosen by CartoonTransType, and holds
 * the duration bounds for scene and cut transitions. Page and mask animations call GetTransFactor
 * each frame with progress in 0..1 and interpolate positions and sizes with the result.
 */
using UnityEngine;

public class CartoonHelper
{
    /// <summary>
    /// Cut遷移の遷移レートを取得.
    /// </summary>
    /// <returns>The trans factor.</returns>
    /// <param name="_trans_type">Trans type.</param>
    /// <param name="_factor">Factor.</param>
    public static float GetTransFactor( CartoonTransType _trans_type, float _factor )
    {
        // Each easing is evaluated over the range 0 to 1, so its output is itself a progress
        // value. Types not listed here return the input unchanged, which gives a linear
        // transition.
        switch ( _trans_type )
        {
        case CartoonTransType.OutCirc:
            return ExtendMath.EaseOutCirc( 0.0f, 1.0f, _factor );
        case CartoonTransType.InCirc:
            return ExtendMath.EaseInCirc( 0.0f, 1.0f, _factor );
        case CartoonTransType.OutBounce:
            return ExtendMath.EaseOutBounce( 0.0f, 1.0f, _factor );
        case CartoonTransType.InBounce:
            return ExtendMath.EaseInBounce( 0.0f, 1.0f, _factor );
        case CartoonTransType.OutBack:
            return ExtendMath.EaseOutBack( 0.0f, 1.0f, _factor );
        case CartoonTransType.InBack:
            return ExtendMath.EaseInBack( 0.0f, 1.0f, _factor );
        case CartoonTransType.Clerp:
            return ExtendMath.clerp( 0.0f, 1.0f, _factor );
        case CartoonTransType.Spring:
            return ExtendMath.spring( 0.0f, 1.0f, _factor );
        default:
            return _factor;
        }
    }
}

/// <summary>
/// Scene bounds 0–10 with default 0.3 and cut bounds 0–3 with default 0.5 match the literal clamps
/// and defaults used in CartoonPage, CartoonScene and CartoonEffect_MaskSize.
/// </summary>
public class CartoonConst
{
    public const float DEFAULT_SCENE_TRANS_TIME = 0.3f;
    public const float MAX_SCENE_TRANS_TIME = 10.0f;
    public const float MIN_SCENE_TRANS_TIME = 0.0f;

    public const float DEFAULT_CUT_TRANS_TIME = 0.5f;
    public const float MAX_CUT_TRANS_TIME = 3.0f;
    public const float MIN_CUT_TRANS_TIME = 0.0f;
}
