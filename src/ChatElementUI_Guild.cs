/*
 * Shows a guild name in a chat line. The element's string is written into the Text as it is,
 * without a locale lookup, in the element's color, and the element takes the text's preferred
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public sealed class ChatElementUI_Guild : ChatElementUI
{
    private Text _textTarget;

    public override float GetOffset_Right()
    {
        return 0;
    }

    protected override ChatElementType GetFixedElementType()
    {
        return ChatElementType.Guild;
    }

    protected override void OnAwake()
    {
        _textTarget = GetComponent<Text>();

        SetFont(_textTarget);
    }

    protected override void InitElement()
    {
        _textTarget = GetComponent<Text>();

        if (null != _textTarget)
        {
            _textTarget.color = chatElement.elementColor;
            // The text is assigned before measuring, so the preferred width belongs to the new
            // string.
            _textTarget.text = chatElement.GetString();

            float width = _textTarget.preferredWidth;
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
        return _textTarget;
    }
}
