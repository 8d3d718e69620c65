using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
public class ChatElementGroupUI : MonoBehaviour
{
    private readonly List<ChatElementUI> _elementUIList = new List<ChatElementUI>();

    private float _maxWidth = 1f;

    public RectTransform groupTransform
    {
        get;
        private set;
    }
    public ChatData chatData
    {
        get;
        private set;
    }

    public bool autoNextLine
    {
        get;
        private set;
    }

    void Awake()
    {
        groupTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Lays the elements out left to right and wraps to a new row when the next one would reach
    /// _maxWidth.
    /// </summary>
    private void Align()
    {
        if (null != _elementUIList)
        {
            Vector2 pos = Vector2.zero;

            float new_width = 1f;
            float new_height = 1f;

            for (int i = 0, i_max = _elementUIList.Count; i < i_max; ++i)
            {
                ChatElementUI element_ui = _elementUIList[i];
                if (null == element_ui)
                {
                    continue;
                }

                // The i > 1 condition keeps the first two elements on the first row even when they
                // overflow.
                if (pos.x + element_ui.elementTransform.sizeDelta.x >= _maxWidth && i > 1)
                {
                    // The row step uses the previous element's height, not the tallest one in the
                    // row. For example, heights 30 then 20 move the next row down by 20.
                    Vector2 last_size = _elementUIList[i - 1].elementTransform.rect.size;
                    pos.x = 0;
                    pos.y -= last_size.y;
                }

                element_ui.elementTransform.anchoredPosition = pos;

                Rect elementRect = element_ui.elementTransform.rect;

                pos.x += elementRect.width;
                pos.x += element_ui.GetOffset_Right();

                if (new_width < pos.x)
                {
                    new_width = pos.x;
                }

                // The group height is the lowest bottom edge seen so far. For example, with y at
                // -30 and height 20, it is 50.
                float heightValue = Mathf.Abs(pos.y) + element_ui.elementTransform.sizeDelta.y;
                if (new_height < heightValue)
                {
                    new_height = heightValue;
                }

                // This is written on every pass, so chatData must be set before Align runs.
                chatData.TotalHeight = new_height;


                element_ui.Align();
            }

            // The width is always _maxWidth, whatever the rows use; only the height follows the
            // content.
            groupTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _maxWidth);
            groupTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, new_height);
        }
    }
    
}
