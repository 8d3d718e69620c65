/*
 * Shows a localized text whose key is the element's string, filled with the element's parameters
 * when it has a list of them. The target text takes the element's color and the element takes its
 * preferred size; Align resizes it again through the base text sizing.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(LocalizeString))]
public sealed class ChatElementUI_LocalizeString : ChatElementUI
{
    private LocalizeString _localizeString;
    private Text _textTarget;

    public override float GetOffset_Right()
    {
        return 0;
    }

    protected override ChatElementType GetFixedElementType()
    {
        return ChatElementType.LocalizeString;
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
            ChatElement_LocalizeString element = (ChatElement_LocalizeString)chatElement;

            // A null list uses the key alone; any list, even an empty one, is passed on as an
            // argument array.
            if (null != element.paramList)
            {
                _localizeString.SetLocaleKey(chatElement.GetString(), element.paramList.ToArray());
            }
            else
            {
                _localizeString.SetLocaleKey(chatElement.GetString());
            }

            _localizeString.RefreshFont();
            _localizeString.RefreshLocale();

            _textTarget = _localizeString.localizeTarget;

            // Without a target text neither color nor size is set, so the element stays at the
            // zero size from the base Init.
            if (null != _textTarget)
            {
                _textTarget.color = chatElement.elementColor;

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
