/*
 * Shows an item link in a chat line. The element's string becomes the LocalizeString's key, and
 * the target text takes the element's color. An assigned tooltip data gets the element's item
 * script. The element takes the text's preferred size, and Align resizes it again from that text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(LocalizeString))]
public sealed class ChatElementUI_Item : ChatElementUI
{
    public TooltipData_Item tooltipData;

    private LocalizeString _localizeString;
    private Text _textTarget;

    public override float GetOffset_Right()
    {
        return 0;
    }

    protected override ChatElementType GetFixedElementType()
    {
        return ChatElementType.Item;
    }

    protected override void OnAwake()
    {
        _textTarget = GetComponent<Text>();

        SetFont(_textTarget);
    }

    protected override void InitElement()
    {
        _localizeString = GetComponent<LocalizeString>();

        if (null != _localizeString)
        {
            _localizeString.SetLocaleKey(chatElement.GetString());
            _localizeString.RefreshFont();
            _localizeString.RefreshLocale();

            // The target text replaces the Text found in OnAwake and is what GetText and
            // UpdateSize use afterwards.
            _textTarget = _localizeString.localizeTarget;

            if (null != _textTarget)
            {
                _textTarget.color = chatElement.elementColor;
            }

            // Without a tooltip data object the item script is not handed on.
            if( null != tooltipData )
            {
                ChatElement_Item element = (ChatElement_Item)chatElement;
                tooltipData.SetData(element.itemScript);
            }

            float width = _textTarget.preferredWidth;
            float height = elementTransform.sizeDelta.y;

            elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _textTarget.preferredHeight);
        }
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
