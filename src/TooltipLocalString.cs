/*
 * Writes tooltip strings into Text components and resizes the panel to fit them. Init assigns the
 * strings by position. Align measures each text's preferred height, sets body texts to that
 * height, and sums all heights. It adds an extra height for the languages in correctionArray, then
 * moves the panel to the given position with that total height and its current width.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 툴팁 텍스트에서 글자수 체크를 통해 사이즈를 조정해주는 컴포넌트
/// </summary>
public partial class TooltipLocalString : MonoBehaviour
{
    public Text[]   tooltipTextArray;
    public float    sizeHight;
    public float    correctionHight;
    public LanguageType[] correctionArray;

    [HideInInspector]
    public RectTransform rectTransform = null;

    TooltipLocalType    _tooltipType = TooltipLocalType.Nomal;

    void Awake()
    {
        if (null == rectTransform)
        {
            rectTransform = GetComponent<RectTransform>();
        }
    }

    public void Init(TooltipLocalType _type ,params string[] _text)
    {
        _tooltipType = _type;
        if (0 < tooltipTextArray.Length)
        {
            for (int i = 0, max = tooltipTextArray.Length; i < max; ++i)
            {
                if (null != tooltipTextArray[i])
                {
                    // Extra strings are ignored, and texts with no matching string keep their old
                    // text.
                    if (i < _text.Length)
                    {
                        tooltipTextArray[i].text = _text[i];
                    }
                }
            }
        }
    }
    
    public void Align(Vector2 _start_pos)
    {
        float fTotalSize = 0;
        if (0 < tooltipTextArray.Length)
        {
            float height = 0f;
            for (int i = 0, max = tooltipTextArray.Length; i < max; ++i)
            {
                // Index 0 is a title only when there are two or more texts; a single text is
                // treated as body and resized.
                bool isTitle = (1 < max) ? i == 0 : false;
                SetTextSize(tooltipTextArray[i], isTitle, out height);       
                fTotalSize += height;
            }
        }

        if (null != rectTransform)
        {
            rectTransform.anchoredPosition = _start_pos;
            Vector2 pos = Vector2.zero;
            pos.x = rectTransform.rect.width;
            // For example, heights of 30 and 50 plus a correction of 10 give a height of 90.
            pos.y = fTotalSize + GetTempHight();
            rectTransform.sizeDelta = pos;
        }
    }

    /// <summary>
    /// Extra height for the languages in correctionArray.
    /// </summary>
    float GetTempHight()
    {
        // IndexOf returns -1 when the current language is not in the array.
        if (null != correctionArray && 0 <= System.Array.IndexOf(correctionArray, LocalizeMgr.languageType))
        {
            return correctionHight;
        }
        return 0f;
    }

    public bool IsTextArray()
    {
        return (tooltipTextArray == null || tooltipTextArray.Length <= 0) ? false : true;
    }

    void SetTextSize(Text _text_ui, bool _isTitle, out float _height)
    {
        _height = 0;
        if (null != _text_ui)
        {
            // A title's height is still counted in the total, but its RectTransform is not
            // resized.
            _height = _text_ui.preferredHeight;

            if (_isTitle == false)
            {
                RectTransform rt = _text_ui.GetComponent<RectTransform>();
                if (null != rt)
                {
                    Vector2 sizeData = Vector2.zero;
                    sizeData.x = rt.rect.width;
                    sizeData.y = _height;
                    rt.sizeDelta = sizeData;
                }
            }
        }
    }
}
