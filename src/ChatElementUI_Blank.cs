/*
 * Adds vertical space to a chat group. The element spans the group's maximum width and is
 * blankHeight tall per blank line; e.g. 2 lines at the default 40 give 80. It has no text, so the
 * group never takes its chat text from it.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ChatElementUI_Blank : ChatElementUI
{
    public float blankHeight = 40f;

    public override float GetOffset_Right()
    {
        return 0;
    }

    protected override ChatElementType GetFixedElementType()
    {
        return ChatElementType.Blank;
    }

    protected override void OnAwake()
    {
        
    }

    protected override void InitElement()
    {
        
    }

    protected override void ClearElement()
    {

    }

    protected override void UpdateSize()
    {
        float height = (blankHeight * ((ChatElement_Blank)chatElement).blankLine);
        elementTransform.sizeDelta = new Vector2(MaxWidth, height);
    }

    public override Text GetText()
    {
        return null;
    }
}
