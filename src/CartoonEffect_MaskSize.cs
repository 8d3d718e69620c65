/*
 * Animates a UI mask RectTransform from its current rect size to a requested size, and scales it
 * so the requested size fits inside a background rect. Apply stops any running animation, stores
 * both transforms and starts OnProcess as a coroutine whose handle is exposed through process.
 * OnProcess clears that handle when it finishes, so a null process means no resize is running.
 */
using UnityEngine;
using System.Collections;

public class CartoonEffect_MaskSize : MonoBehaviour
{
    private System.Collections.IEnumerator _process = null;
    public System.Collections.IEnumerator process
    {
        get
        {
            return _process;
        }
    }

    private RectTransform maskTransform;
    private RectTransform bgTransform;

    public void Apply( RectTransform _mask_transform, RectTransform _bg_transform, Vector2 _new_size, CartoonTransType _trans_type, float _trans_time )
    {
        Stop();

        maskTransform = _mask_transform;
        bgTransform = _bg_transform;

        if( null != maskTransform )
        {
            // Duration is limited to 0–3 seconds; 0 makes OnProcess jump straight to the final
            // size and scale.
            _trans_time = ExtendMath.Clamp( _trans_time, 0.0f, 3.0f );
            _process = OnProcess( _new_size, _trans_type, _trans_time );
            StartCoroutine( _process );
        }
    }

    void Stop()
    {
        maskTransform = null;
        bgTransform = null;

        if( _process != null )
        {
            StopCoroutine( _process );
            _process = null;
        }
    }

    System.Collections.IEnumerator OnProcess( Vector2 _new_size, CartoonTransType _trans_type, float _trans_time )
    {
        if( null != maskTransform )
        {
            Vector2 _start_size = maskTransform.rect.size;

            float _new_scale = 1.0f;
            // The scale is the smaller of the two background/target ratios, so the whole target
            // fits: background 1920×1080 with target 960×720 gives 2.0 and 1.5, so 1.5. A zero or
            // negative target dimension skips this step, keeps scale 1 and does not wait a frame.
            if( _new_size.x > 0 && _new_size.y > 0 )
            {
                // 「cutのサイズ」から「bgの実サイズ」への倍率を算出
                // （cutの方をpagePanelの下へ移動する処理が依然として実行中かもしれないので、1フレーム待つ。）
                yield return null;
                Rect _bg_rect = bgTransform.rect;
                float _scale_x = _bg_rect.width / _new_size.x;
                float _scale_y = _bg_rect.height / _new_size.y;
                if( _scale_x < _scale_y )
                {
                    _new_scale = _scale_x;
                }
                else
                {
                    _new_scale = _scale_y;
                }
            }

            // 滑らかに事前計算したサイズへ移動
            Vector3 _start_scale = maskTransform.localScale;
            Vector3 _goal_scale = new Vector3( _new_scale, _new_scale, _start_scale.z );
            if( _trans_time > 0 )
            {
                float _factor = 0.0f;
                while( _factor < 1.0f )
                {
                    // Progress uses unscaled time, so it advances while Time.timeScale is 0. At
                    // 0.5 s and 60 fps each frame adds about 0.033, which takes about 30 frames.
                    // Clamping makes the last step land exactly on 1, which ends the loop.
                    _factor += Time.unscaledDeltaTime / _trans_time;
                    _factor = ExtendMath.Clamp01( _factor );
                    float _new_factor = CartoonHelper.GetTransFactor( _trans_type, _factor );
 
                    // 移動
                    Vector3 _cur_size = Vector2.Lerp( _start_size, _new_size, _new_factor );
                    maskTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, _cur_size.x );
                    maskTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, _cur_size.y );

                    // scaleも調整
                    maskTransform.localScale = Vector3.Lerp( _start_scale, _goal_scale, _new_factor );

                    yield return null;
                }
            }
            else
            {
                maskTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, _new_size.x );
                maskTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, _new_size.y );
                maskTransform.localScale = _goal_scale;
            }
        }

        // Cleared here so callers polling process see completion; Stop also clears it when a new
        // Apply interrupts.
        _process = null;
    }
}
