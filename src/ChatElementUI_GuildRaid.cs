/*
 * Shows a guild raid entry in a chat line. Unlike the guild element, its text comes from the
 * element's localized string, written in the element's color, and the element takes the text's
 * preferred size.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ChatElementUI_GuildRaid : ChatElementUI
{
    private Text _textTarget;

    public override float GetOffset_Right()
    {
        return 0;
    }

    protected override ChatElementType GetFixedElementType()
    {
        return ChatElementType.GuildRaid;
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
            // The text is assigned before its preferred size is read, so the size fits the new
            // string.
            _textTarget.text = chatElement.GetLocalizeString();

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
