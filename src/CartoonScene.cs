/*
 * Runs a paged cartoon: a list of CartoonPage objects shown one at a time under a parent panel.
 * Cut navigation is delegated to the current page, and page changes happen instantly or through a
 * fade, crossfade or prologue-text coroutine. Init reparents the scene and runs InitPage, which
 * numbers and hides every page and force-shows page 0. OnNextPage and OnPreviousPage first try to
 * move a cut inside _curPage and call SetPage only when that fails. SetPage records _selectPage
 * immediately, while _curPage changes only when the transition ends. After navigation, ShowEffect
 * spawns or removes the prefab effect configured for the current page index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PrologueEffectInfo
{
    /// <summary>
    /// The prefab to instantiate; GetEffectInfo ignores entries without one.
    /// </summary>
    public GameObject   effectGO;
    /// <summary>
    /// The page index, as numbered by InitPage from list positions, on which the effect appears.
    /// </summary>
    public int          useCartoonPageIndex;
    /// <summary>
    /// Seconds to wait before spawning, measured in scaled time by WaitForSeconds.
    /// </summary>
    public float        startDelay;
}

/// <summary>
/// 紙芝居シーン.
/// 
/// </summary>
[AddComponentMenu( "Cartoon/Scene" )]
[RequireComponent( typeof( CanvasGroup ) )]
public partial class CartoonScene : MonoBehaviour {
    public AudioClip            _CartoonAudioClip;
    /// <summary>
    /// The page list.
    /// </summary>
    public List< CartoonPage > pageList;

    /// <summary>
    /// 取得Cartoon資源的類型(靜態or動態).
    /// </summary>
    /// <value>The type of the resource.</value>
    public CartoonResourceType resourceType { get; set; }

    /// <summary>
    /// 紙芝居の名称
    /// </summary>
    private string _curCartoonName = null;

    /// <summary>
    /// Cartoon組件
    /// </summary>
    private CartoonComponent _cartoonComponent = null;

    /// <summary>
    /// 畫布組件.
    /// </summary>
    private CanvasGroup _canvasGroup = null;

    /// <summary>
    /// The _transform.
    /// </summary>
    private RectTransform _transform = null;

    /// <summary>
    /// 現在のページ.
    /// </summary>
    public CartoonPage _curPage = null;
    /// <summary>
    /// Set as soon as SetPage accepts a page, before a timed transition finishes.
    /// IsFirstCut_Of_FirstPage reads this, while IsLastCut_Of_LastPage reads _curPage.
    /// </summary>
    public CartoonPage _selectPage = null;

    /// <summary>
    /// Change page coroutine.
    /// </summary>
    private System.Collections.IEnumerator _processChangePage = null;

    private string      _bgmPlayedPath = null;
    public string GetBgmPlayedPath()
    {
        return _bgmPlayedPath;
    }

    #region Prologue Effect Info

    public PrologueEffectInfo[] effectInfos;

    /// <summary>
    /// Info and instance of the effect now shown. IsSameEffect compares against curEffectInfo so
    /// the same prefab is not spawned again.
    /// </summary>
    PrologueEffectInfo  curEffectInfo = null;
    GameObject          curEffectInstance = null;

    System.Collections.IEnumerator _effect_process = null;
    System.Collections.IEnumerator _create_effect_process = null;
    #endregion

    /// <summary>
    /// Written by GetPage on every lookup, so these describe the last index requested, valid or
    /// not, rather than _curPage.
    /// </summary>
    bool _IsLastPage = false;
    bool _IsFristPage = false;

    /// <summary>
    /// 初始化指定紙芝居.
    /// </summary>
    /// <param name="_cartoon_name">紙芝居Id.</param>
    /// <param name="_cartoon_component">Cartoon組件</param>
    /// <param name="_parent">親Transform.</param>
    public bool Init( string _cartoon_name, CartoonComponent _cartoon_component, Transform _parent )
    {
        // On a missing component or parent, the scene object is deactivated and false is returned,
        // leaving the pages untouched.
        if ( null == _cartoon_component )
        {
            if ( Debug.isDebugBuild )
            {
                Debug.LogError( "cartoonSystem is null" );
            }

            gameObject.SetActive( false );

            return false;
        }

        if ( null == _parent )
        {
            if ( Debug.isDebugBuild )
            {
                Debug.LogError( "parent is null" );
            }

            gameObject.SetActive( false );

            return false;
        }

        _curCartoonName = _cartoon_name;
        _cartoonComponent = _cartoon_component;

        // Resets the local transform so the scene sits at the parent's origin with unit scale.
        if ( null != _transform )
        {
            // 紙芝居をPanelの子Objectに
            _transform.SetParent( _parent );

            _transform.localPosition = Vector3.zero;
            _transform.localRotation = Quaternion.identity;
            _transform.localScale = Vector3.one;
        }

        // Pageの初期化
        InitPage();

        return true;
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public void Clear()
    {
        // Stops any page change and deactivates every page; _selectPage and the first/last flags
        // are left as they were.
        DeactivePage();

        _curCartoonName = null;
        _curPage = null;
    }

    public int GetCurPageIndex()
    {
        // Returns -1 when no page is shown; ShowEffect passes this on, which removes the effect.
        if( null != _curPage)
            return _curPage.pageIndex;

        return -1;
    }

    #region Button event

    /// <summary>
    /// 前のPageへ移動.
    /// </summary>
    public bool OnPreviousPage()//前のCut or Page
    {
        bool _result = false;

        // OnPreviousCut returns true while a cut move is still animating, so the page changes only
        // when the page is already at its first cut and idle.
        if ( null != _curPage )
        {
            // 現在のCutが最初のCutでけれは、前のCutへ進んで
            // 最初のCutの場合は、前のPageのPageへ進む
            if ( false == _curPage.OnPreviousCut() )
            {
                // 前のPageのPageへ進む
                _result = SetPage( _curPage.pageIndex - 1, false );
            }
            else
            {
                _result = true;
            }
        }

        // Runs on every call, even when nothing moved, so the effect is re-evaluated for the page
        // index reported at this moment.
        ShowEffect();
        return _result;
    }

    /// <summary>
    /// 後のPageへ移動
    /// </summary>
    public bool OnNextPage()//后页面前一个cut
    {
        bool _result = false;

        // With no current page, the first call force-shows page 0 instead of moving a cut.
        if ( null == _curPage )
        {
            // 第一个
            _result = SetPage( 0, true );
        }
        else if ( false == _curPage.OnNextCut() )
        {
            // しない 现在的 cut 是 最后一个 就切换page
            // 后のPageのPageへ進む
            _result = SetPage( _curPage.pageIndex + 1, false );
        }
        else
        {
            _result = true;
        }

        ShowEffect();
        return _result;
    }

    #region Prologue Effect

    private void ShowEffect()
    {
        // Only one evaluation runs at a time; the previous one is stopped before the next starts.
        if ( _effect_process != null )
        {
            StopCoroutine( _effect_process );
            _effect_process = null;
        }

        _effect_process = OnProcess_PrlogueEffect( GetCurPageIndex() );
        StartCoroutine( _effect_process );
    }

    System.Collections.IEnumerator OnProcess_PrlogueEffect( int _page_index )
    {
        // A negative index, a page with no configured effect, or a different prefab removes the
        // current instance; the same prefab leaves it running.
        if( _page_index < 0 )
        {
            DestroyEffect();
        }
        else
        {
            PrologueEffectInfo info = GetEffectInfo( _page_index );
            if( info == null )
            {
                DestroyEffect();
            }
            else if( !IsSameEffect( curEffectInfo, info ) )
            {
                DestroyEffect();

                curEffectInfo = info;
                // CreateEffect runs as its own coroutine, so stopping _effect_process does not
                // cancel a pending delayed spawn; DestroyEffect does.
                _create_effect_process = CreateEffect();
                StartCoroutine( _create_effect_process );

                yield return null;
            }
        }
        // Cleared on both paths so ShowEffect and OnDisable can tell that no evaluation is
        // pending.
        _effect_process = null;
    }

    bool IsSameEffect( PrologueEffectInfo curInfo, PrologueEffectInfo newInfo )
    {
        // Effects are compared by prefab reference, so consecutive pages configured with the same
        // effectGO keep one instance alive across the page change.
        if( curInfo != null && newInfo != null && curInfo.effectGO == newInfo.effectGO )
        {
            return true;
        }

        return false;
    }

    PrologueEffectInfo GetEffectInfo( int _page_index )
    {
        if( effectInfos != null )
        {
            int len = effectInfos.Length;
            // The first matching entry wins. Null entries and entries without a prefab are
            // skipped, so a later entry for the same page can still apply.
            for( int i = 0; i < len; i++ )
            {
                if( effectInfos[ i ] == null )
                {
                    continue;
                }

                if( effectInfos[ i ].useCartoonPageIndex != _page_index )
                {
                    continue;
                }

                if( null == effectInfos[ i ].effectGO )
                {
                    continue;
                }

                return effectInfos[ i ];
            }
        }
        return null;
    }

    IEnumerator CreateEffect()
    {
        if( curEffectInfo != null && null != _transform )
        {
            // With a positive delay, DestroyEffect can cancel the spawn before it happens; with no
            // delay the instance is created during the StartCoroutine call itself.
            if( curEffectInfo.startDelay > 0.0f )
            {
                yield return new WaitForSeconds( curEffectInfo.startDelay );
            }

            curEffectInstance = GameObject.Instantiate( curEffectInfo.effectGO );
            // Parented to the scene's parent rather than the scene, so the scene's CanvasGroup
            // alpha does not apply to it. The position is reset and the scale copied from the
            // prefab.
            curEffectInstance.transform.SetParent( _transform.parent );
            curEffectInstance.transform.localPosition = Vector3.zero;
            curEffectInstance.transform.localScale = curEffectInfo.effectGO.transform.localScale;
        }
    }

    void DestroyEffect()
    {
        // The pending spawn is stopped first, so a delayed CreateEffect cannot instantiate after
        // the instance is cleared.
        if( _create_effect_process != null )
        {
            StopCoroutine( _create_effect_process );
            _create_effect_process = null;
        }

        if( null != curEffectInstance )
        {
            // Destroyed immediately so the old effect is gone before a new one is spawned in the
            // same frame.
            GameObject.DestroyImmediate( curEffectInstance );
            curEffectInstance = null;
        }

        if( curEffectInfo != null )
        {
            curEffectInfo = null;
        }
    }


    #endregion

    #endregion

    /// <summary>
    /// 透明度の設定.
    /// </summary>
    /// <param name="_value">Value.</param>
    public void SetAlpha( float _value )
    {
        // Without a CanvasGroup the call does nothing, and GetAlpha reports 0.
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
        // Disabling the GameObject stops its coroutines, so the page-change handle is cleared to
        // let later non-forced SetPage calls start. The effect coroutine and its instance are also
        // removed.
        _processChangePage = null;

        if ( _effect_process != null )
        {
            StopCoroutine( _effect_process );
            _effect_process = null;
        }

        DestroyEffect();
    }

    /// <summary>
    /// 指定したインデックスのPageをActiveに.
    /// </summary>
    /// <returns><c>true</c>, 指定したインデックスのPageが取得できた場合, <c>false</c> 指定したインデックスのPageが取得できない場合.</returns>
    /// <param name="_new_page_index">New page index.</param>
    /// <param name="_force">true:即座に指定したPageを表示; false:一定間隔を置いて指定したPageを表示.</param>
    public bool SetPage( int _new_page_index, bool _force = false )
    {
        // Requesting the page already shown succeeds without any transition or effect refresh.
        if ( null != _curPage && _curPage.pageIndex == _new_page_index )
        {
            // Same page
            return true;
        }

        // GetPage also updates the first/last page flags as a side effect, even when the index is
        // out of range.
        CartoonPage _new_page = GetPage( _new_page_index );
        if ( null != _new_page )
        {
            _selectPage = _new_page;

            // 背景色も一定間隔にアニメーション
            if ( _force )
            {
                // Forced changes apply the background colour with zero duration and swap the pages
                // within this one call.
                if ( null != _cartoonComponent )
                {
                    _cartoonComponent.ApplyBGColor( _new_page.bgColor, 0 );
                }

                {
                    _new_page.gameObject.SetActive( true );

                    // ★ 次のPageを表示
                    _new_page.SetAlpha( 1.0f );

                    if ( null != _curPage )
                    {
                        // ★ 現在Pageを非表示
                        _curPage.SetAlpha( 0.0f );
                        _curPage.gameObject.SetActive( false );
                    }

					//今のページより前に戻る場合はラストカットに
                    if ( _curPage != null && _curPage.pageIndex > _new_page.pageIndex )
                    {
                        _new_page.OnLastCut();
                    }
                    else
                    {
                        _new_page.OnFirstCut();
                    }

                    // _curPage is replaced only after the old page is hidden and the new page's
                    // cut is chosen, because the comparison above needs the old index.
                    _curPage = _new_page;

                    if ( null != _cartoonComponent )
                    {
                        // Notifies the component once the swap is complete.
                        _cartoonComponent.ForceUpdateButtonState();
                    }
                }
            }
            else
            {
                // If a timed change is already in progress, this request is dropped, though the
                // method still sets _selectPage and returns true.
                if ( _processChangePage == null )
                {
                    if ( null != _cartoonComponent )
                    {
                        _cartoonComponent.ApplyBGColor( _new_page.bgColor, _new_page.transTime );
                    }

                    // The old page passed in is _curPage at the time of the call; the coroutine
                    // installs _new_page as _curPage when it ends.
                    _processChangePage = OnProcess_ChangePage( _curPage, _new_page );
                    StartCoroutine( _processChangePage );
                }
            }

            ShowEffect();
            return true;
        }

        return false;
    }

    /// <summary>
    /// ページ遷移を停止.
    /// </summary>
    void StopChangePage()
    {
        if ( _processChangePage != null )
        {
            StopCoroutine( _processChangePage );
            _processChangePage = null;
        }
    }

    /// <summary>
    /// 指定したCartoonPageへ一定間隔で移動.
    /// </summary>
    /// <returns>The process change page.</returns>
    /// <param name="_old_page">現在CartoonPage; Old page.</param>
    /// <param name="_new_page">新しいCartoonPage.; New page.</param>
    System.Collections.IEnumerator OnProcess_ChangePage( CartoonPage _old_page, CartoonPage _new_page )
    {
        // These defaults apply only when there is no new page.
        float _trans_time = 0.3f;
        CartoonPageTransType _trans_type = CartoonPageTransType.Fade;

        if ( null != _old_page )
        {
            // The old page is re-activated so it can be faded even if it was hidden.
            _old_page.gameObject.SetActive( true );
        }

        if ( null != _new_page )
        {
            // Page duration is limited to 0–10 seconds; 0 takes the immediate branch below.
            _trans_time = ExtendMath.Clamp( _new_page.transTime, 0.0f, 10.0f );
            _trans_type = _new_page.transType;

            _new_page.gameObject.SetActive( true );
            // Starting the new page at alpha 0 lets each transition fade it in; the old page keeps
            // its current alpha.
            _new_page.SetAlpha( 0.0f );
        }

        if ( _trans_time > 0 )
        {
            switch ( _trans_type )
            {
            case CartoonPageTransType.Blend:
                // yield return on a started coroutine waits for it to finish before the cleanup
                // below runs.
                yield return StartCoroutine( OnProcess_ChangePage_Blend( _old_page, _new_page, _trans_time ) );
                break;
            case CartoonPageTransType.Fade:
                yield return StartCoroutine( OnProcess_ChangePage_Fade( _old_page, _new_page, _trans_time ) );
                break;
            case CartoonPageTransType.Prologue:
                yield return StartCoroutine( OnProcess_ChangePage_Prologue( _old_page, _new_page, _trans_time ) );
                break;
            }
        }
        else
        {
            RefreshDefaultCut( _old_page, _new_page );

            if ( null != _old_page )
            {
                _old_page.SetAlpha( 0.0f );
            }

            if ( null != _new_page )
            {
                _new_page.SetAlpha( 1.0f );
            }
        }

        // Common finish for every branch: hide the old page, publish the new one, refresh the
        // buttons and clear the busy handle.
        if ( null != _old_page )
        {
            _old_page.gameObject.SetActive( false );
        }

        _curPage = _new_page;

        if ( null != _cartoonComponent )
        {
            _cartoonComponent.ForceUpdateButtonState();
        }

        _processChangePage = null;
    }

    /// <summary>
    /// 画面をクロスフェード.
    /// </summary>
    /// <returns>The process change page blend.</returns>
    /// <param name="_old_page">Old page.</param>
    /// <param name="_new_page">New page.</param>
    /// <param name="_trans_time">Trans time.</param>
    System.Collections.IEnumerator OnProcess_ChangePage_Blend( CartoonPage _old_page, CartoonPage _new_page, float _trans_time )
    {
        // The cut is chosen before fading, so the new page shows the right cut from the first
        // frame.
        RefreshDefaultCut( _old_page, _new_page );

        float _factor = 0.0f;
        while ( _factor < 1.0f )
        {
            _factor += Time.unscaledDeltaTime / _trans_time;
            _factor = ExtendMath.Clamp01( _factor );
            // Both pages follow the same EaseOutCirc curve, so their alphas add to 1: at eased
            // progress 0.25 the old page is at 0.75 and the new page at 0.25.
            float _new_factor = ExtendMath.EaseOutCirc( 0.0f, 1.0f, _factor );

            if ( null != _old_page )
            {
                _old_page.SetAlpha( ExtendMath.Lerp( 1, 0, _new_factor ) );
            }

            if ( null != _new_page )
            {
                _new_page.SetAlpha( ExtendMath.Lerp( 0, 1, _new_factor ) );
            }

            yield return null;
        }
    }

    System.Collections.IEnumerator OnProcess_ChangePage_Prologue( CartoonPage _old_page, CartoonPage _new_page, float _trans_time )
    {
        RefreshDefaultCut( _old_page, _new_page );

        float _factor = 0.0f;

        if ( null != _old_page )
        {
            // The old page is hidden on the first loop frame, so only the new page's prologue text
            // animates; the new page itself stays at full alpha throughout.
            _old_page.SetAlpha( 1.0f );
        }
        while ( _factor < 1.0f )
        {
            _factor += Time.unscaledDeltaTime / _trans_time;
            _factor = ExtendMath.Clamp01( _factor );
            float _new_factor = ExtendMath.EaseOutCirc( 0.0f, 1.0f, _factor );

            if ( null != _old_page )
            {
                _old_page.SetProlugeTextActive( false );
                _old_page.SetAlpha(  0.0f );
            }

            if ( null != _new_page )
            {
                _new_page.SetProlugeTextActive( true );
                // Only the prologue Text's alpha eases from 0 to 1 over the transition.
                _new_page.SetProlugeText( ExtendMath.Lerp( 0, 1, _new_factor ) );
                _new_page.SetAlpha( 1.0f );
            }
            yield return null;
        }
    }

    /// <summary>
    /// 前の画面をフェードアウトしてから、次の画面をフェードイン.
    /// </summary>
    /// <returns>The process change page fade.</returns>
    /// <param name="_old_page">Old page.</param>
    /// <param name="_new_page">New page.</param>
    /// <param name="_trans_time">Trans time.</param>
    System.Collections.IEnumerator OnProcess_ChangePage_Fade( CartoonPage _old_page, CartoonPage _new_page, float _trans_time )
    {
        // Fade out old page
        if ( null != _old_page )
        {
            // trans timeを半分
            _trans_time *= 0.5f;

            // With an old page the time is split: a 0.3 s transition gives 0.15 s out, one extra
            // frame, then 0.15 s in. With no old page, the fade-in takes the full time. Both
            // halves are linear, with no easing.
            float _factor = 0.0f;
            while ( _factor < 1.0f )
            {
                _factor += Time.unscaledDeltaTime / _trans_time;
                _factor = ExtendMath.Clamp01( _factor );

                _old_page.SetAlpha( ExtendMath.Lerp( 1, 0, _factor ) );

                yield return null;
            }
        }

        // Fade in new page
        if ( null != _new_page )
        {
            // The cut is chosen only after the old page is fully faded out, then one frame passes
            // before the fade-in starts.
            RefreshDefaultCut( _old_page, _new_page );
            yield return null;

            float _factor = 0.0f;
            while ( _factor < 1.0f )
            {
                _factor += Time.unscaledDeltaTime / _trans_time;
                _factor = ExtendMath.Clamp01( _factor );

                _new_page.SetAlpha( ExtendMath.Lerp( 0, 1, _factor ) );

                yield return null;
            }
        }
    }

    /// <summary>
    /// 新しいページのCutを最初から表示する.
    /// </summary>
    /// <param name="_old_page">Old page.</param>
    /// <param name="_new_page">New page.</param>
    void RefreshDefaultCut( CartoonPage _old_page, CartoonPage _new_page )
    {
        if ( null != _new_page )
        {
            // Going back to an earlier page opens it at its last cut; going forward or starting
            // with no old page opens its first cut. Both are forced moves, so they snap.
            if ( null != _old_page && _old_page.pageIndex > _new_page.pageIndex )
            {
                _new_page.OnLastCut();
            }
            else
            {
                _new_page.OnFirstCut();
            }
        }
    }

    /// <summary>
    /// 紙芝居Page非表示.
    /// </summary>
    /// <summary>
    /// Pageの初期化: 各Pageに番号を付けて隠し, 最初のPageを即座に表示.
    /// </summary>
    void InitPage()
    {
        // Both references are cleared so SetPage below cannot treat page 0 as already shown.
        _curPage = null;
        _selectPage = null;

        if ( pageList != null )
        {
            for ( int _page_index = 0; _page_index < pageList.Count; ++_page_index )
            {
                CartoonPage _page = pageList[ _page_index ];
                if ( null != _page )
                {
                    // Page numbers come from list positions. Null entries keep their slot, so
                    // indices stay aligned with pageList.
                    _page.Init( _page_index, _cartoonComponent );
                    _page.SetAlpha( 0.0f );
                    _page.gameObject.SetActive( false );
                }
            }
        }

        // Forced, so page 0 appears immediately at its first cut; with an empty or null list this
        // returns false and nothing is shown.
        SetPage( 0, true );
    }

    void DeactivePage()
    {
        // Change page処理を停止
        StopChangePage();

        // Page再構築処理
        if ( pageList != null )
        {
            int _page_max = pageList.Count;
            for ( int _page_index = 0; _page_index < _page_max; ++_page_index )
            {
                CartoonPage _page = pageList[ _page_index ];
                if ( null != _page )
                {
                    // Each page's cut move is stopped before the page is hidden.
                    _page.Clear();
                    _page.gameObject.SetActive( false );
                }
            }
        }
    }

    /// <summary>
    /// 指定したインデックスのCartoonPageを取得します.
    /// </summary>
    /// <param name="_index">Index.</param>
    CartoonPage GetPage( int _index )
    {
        if ( pageList != null )
        {
            int _page_max = pageList.Count;
            // With 5 pages, index 4 sets the last flag and index 0 the first; an invalid index
            // such as -1 clears both. A null pageList leaves them unchanged.
            if( _page_max - 1 == _index )
                _IsLastPage = true;
            else
                _IsLastPage = false;

            if( _index == 0 )
                _IsFristPage = true;
            else
                _IsFristPage = false;

            if ( _index >= 0 && _index < _page_max )
            {
                return pageList[ _index ];
            }
        }

        return null;
    }

    /// <summary>
    /// CartoonPageの最大数を取得.
    /// </summary>
    public int GetMaxPageCount()
    {
        if ( pageList != null )
        {
            return pageList.Count;
        }

        return 0;
    }

    /// <summary>
    /// 現在のページは最後の紙芝居かどうかを判断する
    /// </summary>
    /// <returns></returns>
    public bool IsLastPage()
    {
        return _IsLastPage;
    }

    /// <summary>
    /// 現在のページは最初の紙芝居かどうかを判断する
    /// </summary>
    /// <returns></returns>
    public bool IsFirstPage()
    {
        return _IsFristPage;
    }

    /// <summary>
    /// 現在の紙芝居は最初のCutかどうかを判断する
    /// </summary>
    /// <returns>　true:最初のCut,false 最初のCutではない</returns>
    public bool IsFirstCut_Of_FirstPage()
    {
        // Reads _selectPage, which already points at the target during a timed page change.
        if ( _IsFristPage && null != _selectPage )
        {
            bool result = _selectPage.IsFirstCut();
            return result;
        }

        return false;
    }

    /// <summary>
    /// 現在の紙芝居は最後のCutかどうかを判断する
    /// </summary>
    /// <returns>　true:最後のCut,false 最後ではないCut</returns>
    public bool IsLastCut_Of_LastPage()
    {
        // Reads _curPage, which points at the previous page until a timed change ends, while the
        // flag already reflects the requested index.
        if ( _IsLastPage && null != _curPage )
        {
            return _curPage.IsLastCut();
        }

        return false;
    }
}
