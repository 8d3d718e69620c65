/*
 * Stacks registered child RectTransforms in a column and grows the parent to fit them. Callers add
 * each child with AddAlignList, which also activates it, and then call Align. Align pairs each
 * child with its Text component and totals their heights: a Text child counts its preferred
 * height, and any other child counts its rect height. It then resizes the parent when needed and
 * places the children one under another with no gaps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 자식 UI들을 세로로 정렬 처리
/// </summary>
public class AlignUI_List : MonoBehaviour
{
    /// <summary>
    /// Added only when sizing the parent, not to the start offset; with centring, topVal 20 over
    /// 100 of children gives a 120 high parent and a first child at y -10.
    /// </summary>
    public float topVal;                                        ///< 최상단 위쪽 여유값

    private RectTransform       _rectTransform;                 ///< 부모의 RectTransform
    private List<RectTransform> _alignList  = new List<RectTransform>();  ///< 자식들의 RectTransform
    private List<Text>          _textList   = new List<Text>();           ///< 자식들의 Text

    void OnEnable()
    {
        if (null == _rectTransform)
        {
            _rectTransform  = GetComponent<RectTransform>();
        }
    }

    /// <summary>
    /// Both lists are emptied here, so children must be added again after the object is re-enabled.
    /// </summary>
    void OnDisable()
    {
        _alignList.Clear();
        _textList.Clear();
    }

    /// <summary>
    /// _alignList를 비운다.
    /// </summary>
    public void ClearAlignList()
    {
        _alignList.Clear();
    }


    /// <summary>
    /// _alignList에 자식 오브젝트들를 저장한다.
    /// </summary>
    /// <param name="_rectTransform"> 자식 오브젝트의 RectTransform </param>
    public void AddAlignList(RectTransform _rectTransform)
    {
        _alignList.Add(_rectTransform);

        UIMgr.SetActive(_rectTransform.gameObject, true);
    }

    /// <summary>
    /// _alignList에 저장된 자식 오브젝트들을 세로로 정렬한다.
    /// </summary>
    public void Align(bool _text_size_fix = true, bool _parent_size_fix = true)
    {
        if (null == _rectTransform)
        {
            return;
        }

        {   // Text 컴포넌트 수집
            // Rebuilt with one entry per child, null where a child has no Text, so both lists
            // share the same index.
            if (null != _alignList && 0 < _alignList.Count)
            {
                _textList.Clear();

                for (int i = _alignList.Count, iLoop = 0; iLoop < i; ++iLoop)
                {
                    _textList.Add(_alignList[iLoop].GetComponent<Text>());
                }
            }
        }

        float fAllheight = GetAllHeight();

        // With _parent_size_fix false the parent is set to the children's total plus topVal even
        // when it was already taller.
        if ((_rectTransform.rect.height < (fAllheight + topVal)) || !_parent_size_fix)     // 부모 사이즈가 자식들 사이즈보다 작으면
        {
            Vector2 vSize   = Vector2.zero;
            vSize.x         = _rectTransform.rect.width;
            vSize.y         = fAllheight + topVal;
            _rectTransform.sizeDelta    = vSize;
        }

        // Centred case: a 200 high parent with children of 40 and 60 starts at 50, so they land at
        // y -50 and -90; otherwise the first child's current distance is kept as the start.
        if (fAllheight <= _rectTransform.rect.height && IsSameList())       //  부모의 사이즈가 자식들의 사이즈보다 크면
        {
            if (_text_size_fix)
            {
                Align((_rectTransform.rect.height - fAllheight) * 0.5f);
            }
            else
            {
                Align(System.Math.Abs(_alignList[0].anchoredPosition.y));
            }
        }
    }

    private void Align(float _start_pos_y)
    {
        float fCurrentPos_Y = _start_pos_y;
        Vector2 vPosition   = Vector2.zero;
        Vector2 vSize       = Vector2.zero;

        for (int i = _alignList.Count, iLoop = 0; iLoop < i; ++iLoop)
        {
            vPosition.x     = _alignList[iLoop].anchoredPosition.x;
            vPosition.y     = fCurrentPos_Y * -1;
            _alignList[iLoop].anchoredPosition = vPosition;

            if (null != _textList[iLoop])
            {
                vSize.y = _textList[iLoop].preferredHeight;

                // The next child starts where this one ends, at its offset plus the same height
                // that is written to its size below.
                fCurrentPos_Y = System.Math.Abs(_alignList[iLoop].anchoredPosition.y) + _textList[iLoop].preferredHeight;
            }
            else
            {
                vSize.y = _alignList[iLoop].rect.height;

                fCurrentPos_Y = System.Math.Abs(_alignList[iLoop].anchoredPosition.y) + _alignList[iLoop].rect.height;
            }

            vSize.x      = _alignList[iLoop].rect.width;
            _alignList[iLoop].sizeDelta = vSize;
        }
    }

    /// <summary>
    /// 정렬할 오브젝트(자식들)의 총 높이 구하기
    /// </summary>
    /// <returns> 총 높이값 </returns>
    private float GetAllHeight()
    {
        float fHeight = 0;

        // If the lists differ in length the total stays 0.
        if (IsSameList())
        {
            for (int i = _alignList.Count, iLoop = 0; iLoop < i; ++iLoop)
            {
                if (null != _textList[iLoop])
                {
                    fHeight += _textList[iLoop].preferredHeight;
                }
                else
                {
                    fHeight += _alignList[iLoop].rect.height;
                }
            }
        }

        return fHeight;
    }

    bool IsSameList()
    {
        return (null != _alignList && null != _textList && _alignList.Count == _textList.Count);
    }
}
