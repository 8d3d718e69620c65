/*
 * Shows an accessory link in a chat line. On Init the element width is the sum of the preferred
 * widths of the localized name, the accessory grade and two more fixed parts. A tap opens the
 * accessory tooltip with the accessory and its ability info. During group layout, UpdateSize
 * resizes the element from the name text alone through the base sizing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class ChatElementUI_Accessory : ChatElementUI , IPointerClickHandler
{
    public LocalizeString TargetLocalizeString;

    public Text GradeText;
    public Image GradeImage;
    public Text TextDummy;

    private ChatElement_Accessory _element;
    private Text _textTarget;

    /// <summary>
    /// Shows the linked accessory in the accessory tooltip.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        ChatElement_Accessory element = chatElement as ChatElement_Accessory;
        // Only accessory elements with a script open the tooltip; other taps do nothing.
        if (null != element && null != element.accessoryScript)
        {
            SubWindow_AccessoryInfoTooltip.data.SetData(element.accessoryScript, element._AccessoryAbilityInfo, true);
            UIMgr.OpenSubWindow(SubWindowType.accessoryTooltip);
        }
    }

    public override float GetOffset_Right()
    {
        return 0;
    }

    protected override ChatElementType GetFixedElementType()
    {
        return ChatElementType.Accessory;
    }

    protected override void OnAwake()
    {
        _textTarget = GetComponent<Text>();

        SetFont(_textTarget);
    }

    protected override void InitElement()
    {
        // Without the grade text or the localize component the element keeps the zero size from
        // the base Init.
        if (null == GradeText)
        {
            return;
        }

        if (null == TargetLocalizeString)
        {
            return;
        }

        InitElemntTextSize();

        InitRectSizeValue();
    }

    private void InitElemntTextSize()
    {
        TargetLocalizeString.SetLocaleKey(chatElement.GetString());
        TargetLocalizeString.RefreshFont();
        TargetLocalizeString.RefreshLocale();

        _element = (ChatElement_Accessory)chatElement;

        if (null != _element.accessoryScript)
        {
            GradeText.text = _element.accessoryScript.AccGrade.ToString();
        }

        // From here the name text is the LocalizeString's target, replacing the Text found in
        // OnAwake.
        _textTarget = TargetLocalizeString.localizeTarget;

        // Without a target text the grade is set but no size is computed.
        if (null == _textTarget)
        {
            return;
        }

        _textTarget.color = chatElement.elementColor;

        RectTransform textRect = _textTarget.rectTransform;
        textRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _textTarget.preferredWidth);
        textRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _textTarget.preferredHeight);

        float sumValue = _textTarget.preferredWidth + GradeText.preferredWidth + TextDummy.preferredWidth + GradeImage.preferredWidth;

        elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sumValue);
        // The height is written back unchanged; only the width changes.
        elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, elementTransform.sizeDelta.y);
    }

    private void InitRectSizeValue()
    {
        RectTransform thisReact = GetComponent<RectTransform>();

        // The same four widths as the element sum, written straight into sizeDelta; e.g. name 150,
        // grade 20, image 30 and dummy 10 give 210.
        float sumValue = _textTarget.preferredWidth + GradeText.preferredWidth + GradeImage.preferredWidth + TextDummy.preferredWidth;

        thisReact.sizeDelta = new Vector2(sumValue, thisReact.sizeDelta.y);
    }

    protected override void ClearElement()
    {

    }

    protected override void UpdateSize()
    {
        SetSizeFromTarget(_textTarget);
    }

    public override Text GetText()
    {
        if (null != _textTarget)
        {
            return _textTarget;
        }

        return null;
    }
}
