/*
 * Turns one chat message into a laid-out group of element UIs. Make loads the group prefab under a
 * parent. Init destroys any earlier elements and loads one prefab per chat element, whose UI class
 * name is the element type prefixed with ChatElementUI_. Align then flows the elements left to
 * right, wrapping within the maximum width. The group keeps the chat data and the wrap setting its
 * elements read while sizing themselves, and writes the laid-out height back into the chat data.
 */
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
public class ChatElementGroupUI : MonoBehaviour
{
    private readonly List<ChatElementUI> _elementUIList = new List<ChatElementUI>();

    /// <summary>
    /// Width limit handed to every element and used as the wrap threshold in Align.
    /// </summary>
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
    /// A group from the chat UI bundle's prefab, placed under _parent.
    /// </summary>
    public static ChatElementGroupUI Make(Transform _parent)
    {
        GameObject go = AssetBundleManager.LoadAsGameObject(AssetBundlePath.UI_CHAT + "/ChatElementGroupUI");
        if (null == go)
        {
            return null;
        }

        go.transform.SetParent(_parent, false);
        return go.GetComponent<ChatElementGroupUI>();
    }

    /// <summary>
    /// Builds one element UI per element of the chat, each from the bundle's prefab named after its
    /// class (ChatElementUI_String, ChatElementUI_User...), and lays them out within _max_width.
    /// </summary>
    public void Init(ChatData _chat_data, float _max_width, bool _auto_next_line)
    {
        Clear();

        chatData = _chat_data;
        _maxWidth = _max_width;
        autoNextLine = _auto_next_line;

        for (int i = 0, i_max = chatData.elementList.Count; i < i_max; ++i)
        {
            ChatElement element = chatData.elementList[i];
            string ui_name = "ChatElementUI_" + element.elementType;
            // The type is looked up by name in ChatElementUI's assembly. An element is skipped,
            // and takes no place in the layout, when that type, its prefab or the component on the
            // prefab is missing.
            System.Type ui_type = typeof(ChatElementUI).Assembly.GetType(ui_name);
            GameObject go = (null != ui_type) ? AssetBundleManager.LoadAsGameObject(AssetBundlePath.UI_CHAT + "/" + ui_name) : null;
            ChatElementUI element_ui = (null != go) ? go.GetComponent(ui_type) as ChatElementUI : null;
            if (null == element_ui)
            {
                continue;
            }

            element_ui.Init(element, this, _maxWidth, chatData.chatType);
            _elementUIList.Add(element_ui);

            // The chat text comes from the first element that returns a Text, unless the data
            // already had one; Blank and Image elements return null and are passed over.
            if (null == chatData.chatText)
            {
                chatData.chatText = element_ui.GetText();
            }
        }

        Align();
    }

    /// <summary>
    /// Destroys the element UIs; the chat data stays with its owner.
    /// </summary>
    public void Clear()
    {
        for (int i = 0, i_max = _elementUIList.Count; i < i_max; ++i)
        {
            _elementUIList[i].Clear();
            Destroy(_elementUIList[i].gameObject);
        }
        _elementUIList.Clear();

        chatData = null;
    }

    private void Align()
    {
        if (null != _elementUIList)
        {
            Vector2 pos = Vector2.zero;

            float new_width = 1f;
            float new_height = 1f;

            ChatElementUI last_ui = null;
            for (int i = 0, i_max = _elementUIList.Count; i < i_max; ++i)
            {
                ChatElementUI element_ui = _elementUIList[i];
                if (null == element_ui)
                {
                    continue;
                }

                // Wrapping uses each element's size from Init and is never checked for the first
                // two list entries, so those always share the first row. E.g. with max 300 and
                // widths 120, 100 and 90, the first two sit at x 0 and 120, and the third wraps
                // because 220 + 90 >= 300.
                if (pos.x + element_ui.elementTransform.sizeDelta.x >= _maxWidth && i > 1)
                {
                    Vector2 last_size = null != last_ui ? last_ui.elementTransform.rect.size : Vector2.zero;
                    pos.x = 0;
                    // A new row starts below the previous element, lowered by that element's
                    // height only.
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

                float heightValue = Mathf.Abs(pos.y) + element_ui.elementTransform.sizeDelta.y;
                if (new_height < heightValue)
                {
                    new_height = heightValue;
                }

                // Rewritten after every element, so it ends as the height of the whole group.
                chatData.TotalHeight = new_height;


                // Each element is resized after its position and width have been counted; only its
                // height, read through last_ui when the next row starts, reflects the new size.
                element_ui.Align();
                last_ui = element_ui;
            }

            // The group always spans the full maximum width; its height is the lowest element
            // bottom found, at least 1.
            groupTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _maxWidth);
            groupTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, new_height);
        }
    }
    
}
