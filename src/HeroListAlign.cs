/*
 * Sort and fold controls above the hero list: arrows for the grade and level directions, effects
 * marking the active sort, and a fold panel that resizes the scroll through ScrollSizeAlign.
 * Pressing a sort flips its arrow only when its effect is already shown, so the first press just
 * selects that sort. It then sets the other arrow down. SetScrollSizeAlign must be called before
 * the fold panel resizes anything.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 접기 정렬 UI
/// </summary>
public class HeroListAlign : MonoBehaviour
{
    public RectTransform openType1;       // 접기 정렬 UI
    public RectTransform openType2;       // 환기 정렬 and 팀 이름 UI
    public RotationArrowUpDown arrowGradeRotationUI;
    public RotationArrowUpDown arrowLevelRotationUI;
    public GameObject gradeEffect;
    public GameObject levelEffect;

    private Button _levelBtn;
    private Button _gradeBtn;

    private ScrollSizeAlign _scrollSizeAlign;

    private void OnEnable()
    {
        // Each button is cached once from its arrow's parent and stays null if that parent has no
        // Button.
        if (null == _levelBtn && null != arrowLevelRotationUI)
        {
            _levelBtn = arrowLevelRotationUI.transform.parent.GetComponent<Button>();
        }

        if (null == _gradeBtn && null != arrowGradeRotationUI)
        {
            _gradeBtn = arrowGradeRotationUI.transform.parent.GetComponent<Button>();
        }
    }

    public void SetScrollSizeAlign(ScrollSizeAlign _scroll_align)
    {
        _scrollSizeAlign = _scroll_align;
    }

    public void SetRotationGradeArrow()
    {
        if (null != arrowGradeRotationUI)
        {
            // Example: level active, grade pressed, so gradeEffect is off and the arrow stays, the
            // effect moves to grade, and the level arrow goes down. Press grade again: the effect
            // is on, so the arrow flips.
            if (null != gradeEffect && gradeEffect.activeSelf)
            {
                arrowGradeRotationUI.SetRotationArrow();
            }

            SetActiveEffect(ActorDataAlignType.Grade);

            SetRotationLevelArrow(false);
        }
    }

    public void SetRotationGradeArrow(bool _is_up)
    {
        if (null != arrowGradeRotationUI)
        {
            arrowGradeRotationUI.SetRotationArrow(_is_up);
        }
    }

    public void SetRotationLevelArrow()
    {
        if (null != arrowLevelRotationUI)
        {
            if (null != levelEffect && levelEffect.activeSelf)
            {
                arrowLevelRotationUI.SetRotationArrow();
            }

            SetActiveEffect(ActorDataAlignType.Level);

            SetRotationGradeArrow(false);
        }
    }

    public void SetRotationLevelArrow(bool _is_up)
    {
        if (null != arrowLevelRotationUI)
        {
            arrowLevelRotationUI.SetRotationArrow(_is_up);
        }
    }

    // 선택 버튼에 강조 연출.
    public void SetActiveEffect(ActorDataAlignType _align_type)
    {
        if (null != levelEffect)
        {
            bool isLevel = (ActorDataAlignType.Level == _align_type);

            UIMgr.SetActive(levelEffect, isLevel);
        }

        if (null != gradeEffect)
        {
            // Normal counts as grade, so the default order highlights the grade button.
            bool isGrade = (_align_type == ActorDataAlignType.Grade || ActorDataAlignType.Normal == _align_type);

            UIMgr.SetActive(gradeEffect, isGrade);
        }
    }

    public void ClearArrow()
    {
        if (null != arrowLevelRotationUI)
        {
            arrowLevelRotationUI.SetRotationArrow(false);
        }

        if (null != arrowGradeRotationUI)
        {
            arrowGradeRotationUI.SetRotationArrow(false);
        }
    }

    public void OnClickOpenAlign()
    {
        if (null != openType1)
        {
            // The panel's own width decides how far the scroll shrinks; true marks a left-side
            // panel.
            float width = openType1.sizeDelta.x;
            ChangeScrollSize(true, width);
            UIMgr.SetActive(openType1.gameObject, true);
        }
    }

    private void ChangeScrollSize(bool _is_open, float _width)
    {
        if (null != _scrollSizeAlign)
        {
            _scrollSizeAlign.ChangeScrollSize(_is_open, _width, true);
        }
    }

    public void OnClickCloseAlign()
    {
        // Closes only when open, so the scroll is never widened twice.
        if (null != openType1 && openType1.gameObject.activeSelf)
        {
            float width = openType1.sizeDelta.x;
            ChangeScrollSize(false, width);
            UIMgr.SetActive(openType1.gameObject, false);
        }
    }
}
