/*
 * Shows one rune set as a card: its icon and name, both keyed by the set's IconPath, plus a count,
 * a selection frame and a new mark. Init clears the icon, reads the set row and keeps it in
 * runeSetScript.
 */
using UnityEngine;

using GDS_ClientDefine;

public class RuneCardSlotUI : MonoBehaviour
{
    public GameObject newImage;
    public UIAssetIcon runeImage;
    public LocalizeString runeNameText;
    public LocalizeString countText;

    public GDS_RuneSet runeSetScript { get; private set; }
    public GameObject SelectGameObject;

    public void Select(bool isOK)
    {
        if (null != SelectGameObject)
        {
            SelectGameObject.SetActive(isOK);
        }
    }

    void SetRuneImage(string _icon_path) {
        if (null != runeImage) {
            // The set's icon key is its IconPath with a "runeSet_" prefix; its name key is the
            // same path with "rune_".
            runeImage.LoadImage("runeSet_" + _icon_path);
        }
    }

    void SetRuneNameText(string _icon_path) {
        if (null != runeNameText) {
            runeNameText.SetLocaleKey("rune_" + _icon_path);
        }
    }

    void SetRuneCount(int _count) {
        if (null != countText) {
            bool _is_show = (0 < _count);
            // The count's parent is toggled so whatever holds the text hides with it; a count of
            // zero or less hides it.
            UIMgr.SetActive(countText.transform.parent.gameObject, _is_show);

            if (_is_show) {
                // The number is written straight into the target Text, bypassing locale keys.
                countText.localizeTarget.text = _count.ToString();                
            }

			
        }
    }

    void Clear() {
        if (null != runeImage) {
            runeImage.UnloadImage();
        }
    }

    /// <summary>
    /// A card of one rune set with the number of its runes (0 hides the count).
    /// </summary>
    public void Init(int _rune_set_id, int _count)
    {
        Clear();

        runeSetScript = GameDataSheetManager.GetData<GDS_RuneSet>(_rune_set_id);
        // An unknown set id leaves the icon unloaded and the name text unchanged, while the count
        // still applies.
        if (null != runeSetScript) {
            SetRuneImage(runeSetScript.IconPath);
            SetRuneNameText(runeSetScript.IconPath);
        }

        SetRuneCount(_count);
    }

    public void SetActiveNewImage(int _rune_set_id)
    {
        // The new mark follows RuneDataMgr's state for this set and is independent of Init.
        UIMgr.SetActive(newImage, RuneDataMgr.Instance.IsNewRuneSet(_rune_set_id));
    }
}
