/*
 * Base for the element UIs of a chat group. Init binds an element to a group, parents and resets
 * the transform, and lets the subclass fill itself in when its fixed type matches the element's
 * type. Align later lets the subclass resize itself, mostly through SetSizeFromTarget, which
 * clamps text or image sizes to the group's maximum width. Clear drops the group link and lets the
 * subclass release what it loaded.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
public abstract partial class ChatElementUI : MonoBehaviour
{
    public ChatElement chatElement
    {
        get;
        private set;
    }

    public ChatDataType chatDataType
    {
        get;
        private set;
    }

    public ChatElementType chatElementType
    {
        get { return (null != chatElement) ? chatElement.elementType : ChatElementType.Unknown; }
    }
    public RectTransform elementTransform
    {
        get;
        private set;
    }
    public ChatElementGroupUI parentChatGroup
    {
        get;
        private set;
    }

    protected float MaxWidth
    {
        get;
        private set;
    }

    protected abstract ChatElementType GetFixedElementType();

    protected abstract void OnAwake();

    protected abstract void InitElement();
    protected abstract void ClearElement();
    protected abstract void UpdateSize();

    public abstract Text GetText();
    public abstract float GetOffset_Right();

    void Awake()
    {
        // OnAwake runs before elementTransform is set, so subclass OnAwake code cannot use it yet.
        OnAwake();

        elementTransform = GetComponent<RectTransform>();
    }

    public void Init(ChatElement _element, ChatElementGroupUI _parent_group, float _max_width, ChatDataType _chatDataType)
    {
        // Init with the same element, group and width as before does nothing, and the earlier
        // layout stays.
        if (chatElement != _element || parentChatGroup != _parent_group || _max_width != MaxWidth)//It must initailization 
        {
            // The previous element is released before the new one is stored.
            Clear();

            chatElement = _element;

            parentChatGroup = _parent_group;
            chatDataType = _chatDataType;
            // With a null element or group the transform is left alone and InitElement is not
            // called.
            if (null != chatElement && null != parentChatGroup)
            {
                parentChatGroup = _parent_group;
                MaxWidth = _max_width;

                elementTransform.SetParent(parentChatGroup.groupTransform);
                elementTransform.localScale = Vector3.one;
                elementTransform.localRotation = Quaternion.identity;
                // Size and position start from zero until InitElement or a later UpdateSize sets
                // them.
                elementTransform.sizeDelta = Vector3.zero;
                elementTransform.anchoredPosition3D = Vector3.zero;

                // A prefab bound to data of another type logs an error in debug builds and stays
                // empty.
                if (chatElement.elementType == GetFixedElementType())
                {
                    InitElement();
                }
                else
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogError("invalid chatElementType. ui = " + GetFixedElementType() + ", data = " + chatElement.elementType);
                    }
                }
            }
        }
    }

    public void SetSizeMaxWidth(float maxWithValue)
    {
        MaxWidth = maxWithValue;
    }

    public void Clear()
    {
        // SetSizeFromTarget reads this group, so sizing text after Clear needs a new Init first.
        parentChatGroup = null;

        if (null != chatElement)
        {
            ClearElement();
            chatElement = null;
        }
    }

    public void Align()
    {
        // Nothing is resized while no element is bound, e.g. after Clear.
        if (null != chatElement)
        {
            if (null != elementTransform)
            {
                UpdateSize();
            }
        }
    }

    /// <summary>
    /// Chat text uses the normal font of the current language; without one the text keeps its font.
    /// </summary>
    protected void SetFont(Text _target)
    {
        Font font = LocalizeMgr.GetFont(LocalizeMgr.FontSymbol.Normal);
        if (null != _target && null != font)
        {
            _target.font = font;
        }
    }

    protected void SetSizeFromTarget(Text target)
    {
        if (null != target)
        {
            Vector2 sizeValue;

            RectTransform targetRect = target.rectTransform;
            float targetWidth = target.preferredWidth;
            // Text that has characters but measures 0 wide still gets a quarter of its preferred
            // height as width, e.g. 10 for a height of 40.
            if (0 == targetWidth && target.text.Length > 0)
            {
                targetWidth = target.preferredHeight * 0.25f;
            }

            // The width adds the text's own x offset inside the element and is then capped at
            // MaxWidth; e.g. offset 20 and text width 500 with MaxWidth 400 give 400.
            sizeValue = new Vector2(targetRect.anchoredPosition.x + targetWidth, target.preferredHeight);

            if (sizeValue.x >= MaxWidth )
            {
                sizeValue.x = MaxWidth;
            }

            elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sizeValue.x);

            sizeValue.y = target.preferredHeight;

            // With the group's autoNextLine the text may spill past its height; otherwise it is
            // cut at it.
            if (parentChatGroup.autoNextLine)
            {
                target.verticalOverflow = VerticalWrapMode.Overflow;
            }
            else
            {
                target.verticalOverflow = VerticalWrapMode.Truncate;
            }

            elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeValue.y);
        }
    }

    protected void SetSizeFromTarget(Image _target)
    {
        if (null != _target)
        {
            RectTransform rectTransform = _target.rectTransform;

            Vector2 size = rectTransform.rect.size;

            // A too-wide image is clipped to MaxWidth and loses as much height as it lost width;
            // e.g. 500 by 300 with MaxWidth 400 becomes 400 by 200.
            if (size.x > MaxWidth)
            {
                float over_width = size.x - MaxWidth;

                size.x = MaxWidth;

                size.y -= over_width;
            }

            elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
            elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
        }
    }

}
