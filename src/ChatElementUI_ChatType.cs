/*
 * Shows the chat type label at the front of a chat line as localized text in the element's color.
 * The element is sized to the text's preferred size on Init, and again through the base sizing on
 * Align.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(LocalizeString))]
public sealed class ChatElementUI_ChatType : ChatElementUI
{
    private LocalizeString _localizeString;
    private Text _textTarget;

    public override float GetOffset_Right()
    {
        // Leaves a 10-unit gap before the next element in the group's row layout.
        return 10;
    }

    protected override ChatElementType GetFixedElementType()
    {
        return ChatElementType.ChatType;
    }

    protected override void OnAwake()
    {
        _textTarget = GetComponent<Text>();

        SetFont(_textTarget);
    }

    protected override void InitElement()
    {
        // The LocalizeString is looked up on each Init; without it the element keeps the zero size
        // from the base Init.
        _localizeString = GetComponent<LocalizeString>();

        if (null != _localizeString)
        {
            // SetLocaleKey writes the new key's text; RefreshLocale also applies its font, so the
            // measured width comes from the new text in its own font.
            _localizeString.SetLocaleKey(chatElement.GetString());
            _localizeString.RefreshLocale();
            
            _textTarget = _localizeString.localizeTarget;
            
            if (null != _textTarget)
            {
                _textTarget.color = chatElement.elementColor;
            }

            // Skipped when the LocalizeString has no target text, leaving the size at zero.
            if (null != _textTarget)
            {
                float widthValue = _textTarget.preferredWidth;

                elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, widthValue);
                elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _textTarget.preferredHeight);
            }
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
