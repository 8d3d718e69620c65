/*
 * Shows a hero link in a chat line with the localized hero name and the hero's grade, sized to the
 * sum of their preferred widths, and opens the hero tooltip when pressed. UpdateSize runs
 * InitElement again before the base sizing, so every group Align reapplies the key, grade, color
 * and size.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public sealed partial class ChatElementUI_Actor : ChatElementUI  , IPointerDownHandler
{
    public LocalizeString localizeString;
    public Text gradeText;

    private ChatElement_Actor ChatActorElement;
    private Text _textTarget;

    /// <summary>
    /// Shows the linked hero in the hero tooltip.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Opens on press rather than on click; only hero elements with a script react.
        ChatElement_Actor element = chatElement as ChatElement_Actor;
        if (null != element && null != element.actorScript)
        {
            SubWindow_ActorInfoTooltip.data.SetData(element.actorScript);
            UIMgr.OpenSubWindow(SubWindowType.actorTooltip);
        }
    }

    public override float GetOffset_Right()
    {
        return 0;
    }

    protected override ChatElementType GetFixedElementType()
    {
        return ChatElementType.Actor;
    }

    protected override void OnAwake()
    {
    }

    protected override void InitElement()
    {
        if (null == localizeString)
        {
            return;
        }

        localizeString.SetLocaleKey(chatElement.GetString());
        localizeString.RefreshFont();
        localizeString.RefreshLocale();

        // The grade text is filled only when the hero element has a script; otherwise it keeps its
        // earlier text.
        if (null != gradeText)
        {
            ChatActorElement = (ChatElement_Actor)chatElement;

            if (null != ChatActorElement.actorScript)
            {
                gradeText.text = ChatActorElement.actorScript.Grade.ToString();
            }
        }

        _textTarget = localizeString.localizeTarget;

        if( null == _textTarget )
        {
            return;
        }

        _textTarget.color = chatElement.elementColor;

        RectTransform textRect = _textTarget.rectTransform;
        textRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _textTarget.preferredWidth);
        textRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _textTarget.preferredHeight);

        // E.g. a 120-wide name and a 16-wide grade give an element 136 wide; the height is kept as
        // it is.
        float sumValue = _textTarget.preferredWidth + gradeText.preferredWidth;

        elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sumValue);
        elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, elementTransform.sizeDelta.y);
    }

    protected override void ClearElement()
    {

    }

    protected override void UpdateSize()
    {
        InitElement();
        SetSizeFromTarget(_textTarget );
    }

    public override Text GetText()
    {
        if( null != _textTarget )
        {
            return _textTarget;
        }

        return null;
    }

}
