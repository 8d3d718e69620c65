/*
 * Shows an accessory on a background image and a foreground image, each made active as it loads
 * the script's IconPath; Clear unloads both and hides them again. Either image may be left
 * unassigned. SetAccessoryImage reads the script without a null check, so callers pass a non-null
 * script.
 */
using UnityEngine;
using GDS_ClientDefine;

public class AccessoryImageUI : MonoBehaviour
{
    public UIAssetIcon      accessoryBGImage;
    public UIAssetIcon      accessoryImage;

    public void SetAccessoryImage(GDS_Accessory _accessory_script)
    {
        if (null != accessoryBGImage)
        {
            UIMgr.SetActive(accessoryBGImage.gameObject, true);
            accessoryBGImage.LoadImage(_accessory_script.IconPath);
        }

        if (null != accessoryImage)
        {
            UIMgr.SetActive(accessoryImage.gameObject, true);
            accessoryImage.LoadImage(_accessory_script.IconPath);
        }
    }

    public void Clear()
    {
        if (null != accessoryImage)
        {
            accessoryImage.UnloadImage();
            UIMgr.SetActive(accessoryImage.gameObject, false);
        }

        if (null != accessoryBGImage)
        {
            accessoryBGImage.UnloadImage();
            UIMgr.SetActive(accessoryBGImage.gameObject, false);
        }
    }
}
