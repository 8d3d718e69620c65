/*
 * Pages a content rect sideways between boss pages. GoStep sets the current page and shows only
 * that page's dot. It then targets x = -page * cellWidth and restarts a coroutine that slides
 * anchoredPosition.x there in about scrollSpeed seconds of unscaled time. A drag that ends more
 * than 50 units left or right moves one page, never past the first or last dot. The length of
 * Items sets the number of pages.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
    
public class GuildRaidAutoSlider : MonoBehaviour, IDragHandler, IEndDragHandler
{
    [SerializeField] private RectTransform content;     // 이동할 컨텐츠

    [SerializeField] private RectTransform[] Items;     // 배경 이미지 Dot_01 ~ Dot_05 

    /// <summary>
    /// Current page index. GoStep and OnEndDrag keep it below Items.Length.
    /// </summary>
    private int iCurBG;

    /// <summary>
    /// Seconds for a full slide. Each frame adds deltaTime / scrollSpeed to the lerp factor.
    /// </summary>
    public float scrollSpeed = 0.2f;

    private int iendposX;//임시엔드 포스

    /// <summary>
    /// Offset per page: page 2 targets x = -1540 with the default 770.
    /// </summary>
    public int cellWidth = 770;//셀 폭의 절반값

    private const float AVAILABLE_DRAG_LANGTH = 50.0f;

    #region init
    //============================================================
    //초기화
    //============================================================
    public void GoStep(int _iStep)
    {
        // Steps at or past Items.Length are ignored, leaving the page, dots and position as they
        // were.
        if (_iStep < this.Items.Length)
        {
            iCurBG = _iStep;
            CheckDotImg();
            CheckEndPos();

            // Stops any slide still running, so the new one starts from wherever the content is
            // now.
            StopAllCoroutines();
            StartCoroutine(OnScrollContentPosition(content));
        }
    }
    #endregion init
    #region func
    //============================================================
    //활성화된 Dot UI ( Dot_01 ~ Dot_05 )
    //============================================================
    void CheckDotImg()
    {
        for (int i = 0; i < this.Items.Length; ++i)
        {
            Items[i].gameObject.SetActive(iCurBG == i);
        }
    }
    //============================================================
    //이동하는 목표 지점
    //============================================================
    void CheckEndPos()
    {
        // The 0 branch gives the same value as the formula. Page 3 with cellWidth 770 targets
        // -2310.
        iendposX = (iCurBG == 0) ? 0 : iCurBG * -cellWidth;
    }

    //============================================================
    //contents를(UI Hpbar) 스피드별, 끝지점까지 이동시키는 코루틴
    //============================================================
    private IEnumerator OnScrollContentPosition(RectTransform _rect_transform)
    {
        if (null != _rect_transform)
        {
            // When the content is already at the target, no frames are spent animating.
            if(iendposX != _rect_transform.anchoredPosition.x)
            {
                float factor = 0;

                float posX = 0;

                float startPosX = _rect_transform.anchoredPosition.x;
                

                while( factor < 1f)
                {       
                    // Unscaled time keeps the slide moving when timeScale is 0. The 0.02 cap stops
                    // a long frame from jumping, so with scrollSpeed 0.2 a slide takes at least 10
                    // frames.
                    float _delta_time =(Time.unscaledDeltaTime > 0.02f)?0.02f: Time.unscaledDeltaTime;
                    factor += _delta_time/ scrollSpeed;  
                    // Clamping makes the final frame land exactly on the target and ends the loop.
                    factor = ExtendMath.Clamp01(factor);
                    posX = ExtendMath.Lerp(startPosX, iendposX, factor);
                    _rect_transform.anchoredPosition = new Vector2(posX, _rect_transform.anchoredPosition.y);
                    
                    yield return null;
                }
            }
            
        }
    }

    #endregion func

    #region IEventSystemHandler
    //============================================================
    //IDragHandler
    //============================================================

    public virtual void OnDrag(PointerEventData eventData)
    {
    }
    //============================================================
    //IEndDragHandler
    //============================================================
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        // Press position minus current position: a finger moving left gives a positive x.
        Vector2 direction = eventData.pressPosition - eventData.position;

        int preStep = iCurBG;

        // More than 50 to the left moves to the next page, and more than 50 to the right to the
        // previous one. Smaller drags, or drags past the last or first page, keep the page.
        if (direction.x > AVAILABLE_DRAG_LANGTH)
        {
            iCurBG = (iCurBG + 1) < Items.Length ? iCurBG + 1 : iCurBG;
        }
        else if (direction.x < -50f)
        {
            iCurBG = (iCurBG - 1) >= 0 ? iCurBG - 1 : iCurBG;
        }
        // GoStep runs only when the page changed, so a short drag does not restart the slide.
        if(preStep != iCurBG)
            GoStep(iCurBG);
    }
    #endregion IEventSystemHandler
}
