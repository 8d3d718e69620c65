/*
 * Shows an image in a chat line. Init points the UIAssetIcon at the icon type for the element's
 * bundle type and loads the element's image path, and Clear unloads it. Align sizes the element
 * from the Image component on the same object, clipped to the group's maximum width.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIAssetIcon))]
public sealed class ChatElementUI_Image : ChatElementUI
{
    private UIAssetIcon _imageTarget;

    public override float GetOffset_Right()
    {
        return 0;
    }

    protected override ChatElementType GetFixedElementType()
    {
        return ChatElementType.Image;
    }

    protected override void OnAwake()
    {
        
    }

    protected override void InitElement()
    {
        _imageTarget = GetComponent<UIAssetIcon>();

        if (null != _imageTarget)
        {
            ChatElement_Image imageElement = (ChatElement_Image)chatElement;

            _imageTarget.iconType = UIAssetIcon.GetBundleToIconType(imageElement.imageBundleType);
            _imageTarget.LoadImage(imageElement.imagePath, true);
        }
    }

    protected override void ClearElement()
    {
        if (null != _imageTarget)
        {
            _imageTarget.UnloadImage();
        }
    }

    protected override void UpdateSize()
    {
        // Uses the Image's rect at Align time, so whatever size it has then decides the element
        // size.
        SetSizeFromTarget(GetComponent<Image>());
    }

    public override Text GetText()
    {
        return null;
    }
}
