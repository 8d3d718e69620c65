/*
 * Moves a page's contents so that one of its cuts sits at the page origin, either instantly or
 * through an eased coroutine, and asks the owning CartoonComponent to resize its mask to the cut's
 * size. Init numbers a page and links it to its component. Navigation calls go through
 * ApplyMoveCut, which resolves the cut with GetCut, snaps or starts OnProcess_MoveCut, and records
 * _curCutIndex. _processMoveCut doubles as a busy flag: non-forced moves are refused while it is
 * set, and the coroutine, StopMoveCut and OnDisable clear it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Cartoon page.
/// C : container with CartoonCut
/// </summary>
[AddComponentMenu( "Cartoon/Page" )]
[RequireComponent( typeof( CanvasGroup ) )]
public class CartoonPage : MonoBehaviour
{
    /// <summary>
    /// PageのTransition効果.
    /// </summary>
    public CartoonPageTransType transType;

    /// <summary>
    /// CutのTransition時間.
    /// </summary>
    [Range( 0f, 10f )]
    public float transTime = 0.3f;
    /// <summary>
    /// The cut list.
    /// </summary>
    public List< CartoonCut > cutList;

    /// <summary>
    /// 背景Color
    /// </summary>
    public Color bgColor = Color.white;

    /// <summary>
    /// ProglueText.
    /// </summary>
    public Text _TextProglue;

    /// <summary>
    /// Cartoon组件
    /// </summary>
    private CartoonComponent _cartoonComponent = null;

    /// <summary>
    /// 画布组件.
    /// </summary>
    private CanvasGroup _canvasGroup = null;

    /// <summary>
    /// The _transform.
    /// </summary>
    private RectTransform _transform = null;

    /// <summary>
    /// Move cut coroutine.
    /// </summary>
    private System.Collections.IEnumerator _processMoveCut = null;

    /// <summary>
    /// 当前Cut的序列/索引.
    /// </summary>
    private int _curCutIndex = -1;

    /// <summary>
    /// Gets the index of the page.
    /// </summary>
    /// <value>The index of the page.</value>
    public int pageIndex { get; private set; }

    /// <summary>
    /// Initialize the specified _page_index and _cartoon_component.
    /// </summary>
    /// <param name="_page_index">Page index.</param>
    /// <param name="_cartoon_component">Cartoon component.</param>
    public void Init( int _page_index, CartoonComponent _cartoon_component )
    {
        pageIndex = _page_index;
        _cartoonComponent = _cartoon_component;
        // -1 means no cut is shown yet; IsFirstCut counts it as the first cut, and OnNextCut from
        // here moves to cut 0.
        _curCutIndex = -1;
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    public void Clear()
    {
        // Only stops a running cut move; the current cut index and position are kept.
        StopMoveCut();
    }

    /// <summary>
    /// 移动到第一个Cut.
    /// </summary>
    public void OnFirstCut()
    {
        // Forced, so it snaps even while a move is running and ignores the cut's transTime.
        ApplyMoveCut( 0, true );
    }

    /// <summary>
    /// 移动到最后一个Cut
    /// </summary>
    public void OnLastCut()
    {
        int _cut_max = GetMaxCutCount();

        // For an empty or null cutList this is -1, so GetCut returns null and nothing changes.
        int _new_cut_index = _cut_max - 1;

        ApplyMoveCut( _new_cut_index, true );
    }

    /// <summary>
    /// 前のCutへ移動.
    /// </summary>
    public bool OnPreviousCut()
    {
        return ApplyMoveCut( _curCutIndex - 1, false );
    }

    /// <summary>
    /// 後のCutへ移動.
    /// </summary>
    public bool OnNextCut()
    {
        // Returns false past the last cut, which CartoonScene treats as the signal to change page.
        // It returns true without moving while a move animation is still running.
        return ApplyMoveCut( _curCutIndex + 1, false );
    }

    /// <summary>
    /// 現在のCutは最初のCutかどうかを判別.
    /// </summary>
    /// <returns>true : 最初のCut; false : 最初のCutではない.</returns>
    public bool IsFirstCut()
    {
        if ( _curCutIndex <= 0 )
        {
            // 最初のCut
            return true;
        }

        return false;
    }

    /// <summary>
    /// 現在のCutは最後のCutかどうかを判別
    /// </summary>
    /// <returns>true : 最後のCut; false : 最後のCutではない.</returns>
    public bool IsLastCut()
    {
        // A null cutList reports false and an empty one reports true; otherwise this is true once
        // the index reaches Count-1.
        if ( cutList != null )
        {
            int _cut_num = cutList.Count;
            if ( _cut_num > 0 )
            {
                if ( _curCutIndex >= ( _cut_num - 1 ) )
                {
                    // 最後のCut
                    return true;
                }
            }
            else
            {
                // cutListが空の場合は最後のページとして認める
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 透明度の設定.
    /// </summary>
    /// <param name="_value">Value.</param>
    public void SetAlpha( float _value )
    {
        if ( null != _canvasGroup )
        {
            _canvasGroup.alpha = _value;
        }
    }

    /// <summary>
    /// 現在透明度の取得.
    /// </summary>
    public float GetAlpha()
    {
        if ( null != _canvasGroup )
        {
            return _canvasGroup.alpha;
        }

        return 0.0f;
    }

    public void SetProlugeTextActive( bool _value )
    {
        if( null != _TextProglue )
        {
            _TextProglue.gameObject.SetActive( _value );
        }
    }
    public void SetProlugeText( float _value )
    {
        if( null != _TextProglue )
        {
            Color _text_color = _TextProglue.color;
            // Only the alpha changes; the text's RGB is kept.
            _TextProglue.color = new Color( _text_color.r, _text_color.g, _text_color.b, _value );
        }
    }
    public float GetProlugeTextAlpha()
    {
        if( null != _TextProglue )
        {
            return _TextProglue.color.a;
        }

        return 0.0f;
    }

    void Awake()
    {
        _canvasGroup = GetComponent< CanvasGroup >();
        _transform = GetComponent< RectTransform >();

        // Hierarchyを閉じた状態でも一定間隔アニメーションは動いて欲しいので、CanvasGroupでRaycastの有効化だけ設定
        if( null != _canvasGroup )
        {
            _canvasGroup.interactable = false;
            _canvasGroup.blocksRaycasts = false;
            _canvasGroup.ignoreParentGroups = false;
        }
    }

    void OnDisable()
    {
        // Deactivating the GameObject stops its coroutines before OnProcess_MoveCut reaches its
        // end, so the handle is dropped here. If it stayed set, ApplyMoveCut would keep treating a
        // move as in progress.
        _processMoveCut = null;
    }

    /// <summary>
    /// Cut遷移の実行.
    /// </summary>
    /// <returns><c>true</c>, Cutの位置の取得をした場合, <c>false</c> 取得できない場合</returns>
    /// <param name="_new_cut_index">New cut index.</param>
    private bool ApplyMoveCut( int _new_cut_index, bool _force_trans = false )
    {
        if ( false == _force_trans )
        {
            // Non-forced requests made while a move runs are reported as handled but leave the
            // index unchanged, so taps during an animation are swallowed.
            if ( null != _processMoveCut )
            {
                // wait for finish
                return true;
            }
        }

        StopMoveCut();

        // 移動する位置を取得
        CartoonCut _new_cut = GetCut( _new_cut_index );
        if ( null != _new_cut )
        {
            RectTransform _new_cut_transform = _new_cut.GetComponent< RectTransform >();
            if ( null != _new_cut_transform )
            {
                // Duration is clamped to 0–3 seconds; a forced move or a zero duration snaps
                // instead of animating.
                float _trans_time = ExtendMath.Clamp( _new_cut.transTime, 0.0f, 3.0f );
                if ( true == _force_trans || _trans_time <= 0 )
                {
                    // The page is offset by the negated cut position so the cut lands on the page
                    // origin: a cut at (800, -200) moves the page to (-800, 200).
                    _trans_time = 0;

					// 即座にCutを遷移させる.
                    _transform.anchoredPosition = -_new_cut_transform.anchoredPosition;
                }
                else
                {
                    // 滑らかにCutを遷移させる.
					_processMoveCut = OnProcess_MoveCut( _new_cut_transform, _new_cut.transType, _trans_time );
                    StartCoroutine( _processMoveCut );
                }

                // The mask gets the same duration (0 when snapping), so it resizes in step with
                // the move to the cut's rect size.
                if ( null != _cartoonComponent )
                {
                    // reset尺寸為cut的尺寸
                    _cartoonComponent.ApplyMaskSize( _new_cut_transform.rect.size, _new_cut.transType, _trans_time );
                }

                // Updated as soon as a move starts, so IsFirstCut and IsLastCut already describe
                // the target cut during the animation.
                _curCutIndex = _new_cut_index;

                return true;
            }
        }

        // Returns false for an out-of-range index or for a cut without a RectTransform.
        return false;
    }

    void StopMoveCut()
    {
        if ( _processMoveCut != null )
        {
            StopCoroutine( _processMoveCut );
            _processMoveCut = null;
        }
    }

    /// <summary>
    /// 一定間隔の間にCutを遷移する.
    /// </summary>
    /// <returns>The process move cut.</returns>
    /// <param name="_new_cut">New cut.</param>
    /// <param name="_trans_type">Trans type.</param>
    /// <param name="_trans_time">Trans time.</param>
    System.Collections.IEnumerator OnProcess_MoveCut( RectTransform _new_cut, CartoonTransType _trans_type, float _trans_time )
    {
        Vector2 _start_pos = _transform.anchoredPosition;
        // Negated for the same reason as the snap in ApplyMoveCut. The start is sampled once, so
        // the path is a straight interpolation.
        Vector2 _goal_pos = -_new_cut.anchoredPosition;

        float _factor = 0.0f;
        while ( _factor < 1.0f )
        {
            // Uses the same unscaled, clamped progress as the mask animation with the cut's easing
            // applied, so both finish together when their durations match.
            _factor += Time.unscaledDeltaTime / _trans_time;
            _factor = ExtendMath.Clamp01( _factor );
            float _new_factor = CartoonHelper.GetTransFactor( _trans_type, _factor );

			// 位置を移動
            _transform.anchoredPosition = Vector2.Lerp( _start_pos, _goal_pos, _new_factor );
            yield return null;
        }

        // Clearing the handle re-enables non-forced moves.
        _processMoveCut = null;
    }

    /// <summary>
    /// 指定したインデックスのCartoonCutを取得します.
    /// </summary>
    /// <param name="_index">Index.</param>
    private CartoonCut GetCut( int _index )
    {
        if ( cutList != null )
        {
            int _cut_max = cutList.Count;
            if ( _index >= 0 && _index < _cut_max )
            {
                // Activating an inactive cut hides the cut at index-1, if there is one. Cuts
                // already active in the hierarchy are returned without touching any others.
                if ( false == cutList[ _index ].gameObject.activeInHierarchy )
                {
                    // 現在のCutはActiveでない場合、前のCutをNonActiveにして、新しいCutをActive
                    if ( _index > 0 )
                    {
                        cutList[ _index - 1 ].gameObject.SetActive( false );
                    }
                    cutList[ _index ].gameObject.SetActive( true );
                }

                return cutList[ _index ];
            }
        }

        return null;
    }

    /// <summary>
    /// CartoonCutの最大数を取得.
    /// </summary>
    private int GetMaxCutCount()
    {
        if ( cutList != null )
        {
            return cutList.Count;
        }

        return 0;
    }
}
