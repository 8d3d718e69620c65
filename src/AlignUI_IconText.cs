using UnityEngine;


/// <summary>
/// 아이콘과 텍스트 정렬 처리
/// 객체로 RectTransform 호출하여 얻은 값으로 위치 잡음
/// </summary>
public class AlignUI_IconText : MonoBehaviour
{
    public RectTransform    iconRectTransform;
    public RectTransform    textRectTransform;

    public float            fInterval   = 5;                        ///< 아이콘과 텍스트 사이 간격
    public float            textIconPosY = 5;
    public bool             isLeft      = true;


    public void AlignIconText(float _preferred_width)
    {
        if (null == iconRectTransform || null == textRectTransform)
        {
            return;
        }

        // The text is resized first because the left-aligned positions below read its new width.
        textRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _preferred_width);

        float fIconPositionX    = 0;
        float fTextPositionX    = 0;

        if (isLeft)
        {
            // Left mode centres both around the origin: with a 100 wide text, a 20 wide icon and
            // interval 5, the icon sits at -52.5 and the text at 12.5.
            fIconPositionX  = -(textRectTransform.rect.size.x * .5f) - fInterval * .5f;
            fTextPositionX  = iconRectTransform.rect.size.x * .5f + fInterval * .5f;
        }
        else
        {
            // Right mode keeps the text where it is and puts the icon to its left, one icon width
            // plus the interval away.
            fTextPositionX  = textRectTransform.anchoredPosition.x;
            fIconPositionX  = fTextPositionX - iconRectTransform.rect.size.x - fInterval;
        }

        iconRectTransform.anchoredPosition = new Vector2(fIconPositionX, iconRectTransform.anchoredPosition.y);
        textRectTransform.anchoredPosition = new Vector2(fTextPositionX, textRectTransform.anchoredPosition.y);
    }

    /// <summary>
    /// 가변텍스트에 따른 정렬보정 처리
    /// </summary>
    /// <param name="_preferred_width"> 실제값 문자열의 가로 사이즈 </param>
    public void AlignTextIcon(float _preferred_width, float _start_pos_y)
    {
        if (null == iconRectTransform || null == textRectTransform)
        {
            return;
        }

        textRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _preferred_width);
        textRectTransform.anchoredPosition  = new Vector2(textRectTransform.anchoredPosition.x, _start_pos_y);

        // The icon goes after the text's right end: text at x 10 with width 80 and interval 5 puts
        // the icon at 95.
        float fIconPositionX    = textRectTransform.anchoredPosition.x + _preferred_width + fInterval;

        // The icon is lowered by textIconPosY relative to the text's vertical start.
        iconRectTransform.anchoredPosition  = new Vector2(fIconPositionX, _start_pos_y - textIconPosY);
    }

    public void SetSizeTextIcon(float _preferred_width, RectTransform _shadow_text_rect)
    {
        if (null == textRectTransform || null == _shadow_text_rect)
        {
            return;
        }

        Vector2 vSize       = Vector2.zero;
        vSize.x             = _preferred_width;
        // Only the width changes; the text's current height is kept and copied to the shadow text
        // as well.
        vSize.y             = textRectTransform.sizeDelta.y;

        textRectTransform.sizeDelta = vSize;
        _shadow_text_rect.sizeDelta = vSize;
    }
}
