/*
 * Shows a rune as a background plus an icon. SetRuneImage loads and shows both, and Clear unloads
 * and hides both.
 */
using UnityEngine;

using GDS_ClientDefine;

public class RuneImageUI : MonoBehaviour
{
    public UIAssetIcon runeBGImage;
    public UIAssetIcon runeImage;

    /// <summary>
    /// _rune_script is read for whichever icon is assigned, so it must not be null.
    /// </summary>
    public void SetRuneImage(GDS_Rune _rune_script, int _enchant_level) 
    {
        if (null != runeBGImage)
        {
            UIMgr.SetActive(runeBGImage.gameObject, true);

            // The background depends on the enchant level and base quality, and it is rotated
            // about z by an angle chosen by rune type.
            string _bgPath = Helper_Rune.GetPathRuneBGImage(_enchant_level, _rune_script.RuneBaseQuality);
            runeBGImage.LoadImage(_bgPath);

            Vector3 _ea = Vector3.zero;
            _ea.z = Helper_Rune.GetRotation(_rune_script.RuneType);
            runeBGImage.transform.localEulerAngles = _ea;
        }

        if (null != runeImage)
        {
            UIMgr.SetActive(runeImage.gameObject, true);
            runeImage.LoadImage(_rune_script.IconPath);
        }
    }

    public void Clear()
    {
        if (null != runeImage)
        {
            runeImage.UnloadImage();
            UIMgr.SetActive(runeImage.gameObject, false);
        }

        if (null != runeBGImage)
        {
            runeBGImage.UnloadImage();
            UIMgr.SetActive(runeBGImage.gameObject, false);
        }
    }
}
