/*
 * Fills one accessory card in a list, either from an accessory set id with a count or from one
 * held AccessoryData. Each Init first unloads the icon through Clear, then records
 * accessorySetScript (and accessoryData, which the set-id path resets to null) so callers can read
 * back what the card shows. It then passes the game-data fields to the private setters. Every
 * setter skips its widget when the serialized reference is null, so a prefab may leave any of them
 * out. The "new" badge is set separately through SetActiveNewImage.
 */
using UnityEngine;
using GDS_ClientDefine;

public class AccessoryCardSlotUI : MonoBehaviour
{
    public ActorGradeUI         gradeUI;
    public GameObject           newImage;
    public UIAssetIcon          accessoryImage;
    public LocalizeString       accessoryNameText;
    public LocalizeString       countText;
    public LocalizeString       levelText;
    public GameObject           SelectGameObject;
    public AccessoryData        accessoryData { get; private set; }
    public GDS_AccessorySet     accessorySetScript { get; private set; }

    private void SetGrade(int _grade, int _set = 0)
    {
        if (null != gradeUI)
        {
            // The set id becomes a set index through Helper_Accessory.FindSetIndex before it
            // reaches the grade widget; the default 0 goes through the same lookup.
            gradeUI.SetGrade(_grade, Helper_Accessory.FindSetIndex(_set));
        }
    }

    private void SetEnhanceLevel(int _enchant_level)
    {
        if(null != levelText)
        {
            // A level of 0 or below hides the level label; a positive level shows it with the
            // "ui_character_lv" key, e.g. level 3 fills in "3".
            if(0 < _enchant_level)
            {
                if (null != levelText &&
                    0 < _enchant_level)
                {
                    UIMgr.SetActive(levelText.gameObject, true);
                    levelText.SetLocaleKey("ui_character_lv", _enchant_level.ToString());
                }
            }
            else
            {
                UIMgr.SetActive(levelText.gameObject, false);
            }
        }
    }

    public void Select(bool isOK)
    {
        if (null != SelectGameObject)
        {
            SelectGameObject.SetActive(isOK);
        }   
    }

    private void SetAccessoryImage(string _icon_path)
    {
        if(null != accessoryImage)
        {
            accessoryImage.LoadImage(_icon_path);
        }
    }

    private void SetAccessoryImage(string _icon_path, string _bg_path)
    {
        if (null != accessoryImage)
        {
            accessoryImage.LoadImage(_icon_path);
        }
    }

    private void SetAccessoryNameText(string _icon_path)
    {
        if (null != accessoryNameText)
        {
            // The set card builds its name key by putting "ui_" before the set's icon path, while
            // SetAccessoryNameTextList uses the accessory's InName as the key unchanged.
            accessoryNameText.SetLocaleKey("ui_" + _icon_path);
        }
    }

    private void SetAccessoryNameTextList(string _icon_path)
    {
        if (null != accessoryNameText)
        {
            accessoryNameText.SetLocaleKey(_icon_path);
        }
    }

    private void SetAccessoryCount(int _count)
    {
        if (null != countText)
        {
            // A count of 0 or below hides the count's parent object, which is how
            // Init(AccessoryData) hides it; a shown count is written straight to localizeTarget,
            // not through a locale key.
            bool is_view = (0 < _count);
            UIMgr.SetActive(countText.transform.parent.gameObject, is_view);

            if (is_view)
            {
                countText.localizeTarget.text = _count.ToString();
            }
        }
    }

    private void Clear()
    {
        if (null != accessoryImage)
        {
            accessoryImage.UnloadImage();
        }
    }

    /// <summary>
    /// A card of one accessory set with the number of its accessories (0 hides the count).
    /// </summary>
    public void Init(int _accessory_set_id, int _count)
    {
        Clear();

        // Resetting accessoryData keeps a card reused from a material card from still reporting
        // the old accessory.
        accessoryData = null;
        accessorySetScript = GameDataSheetManager.GetData<GDS_AccessorySet>(_accessory_set_id);
        // An unknown set id leaves the icon unloaded and the name as it was, but the count is
        // still set.
        if (null != accessorySetScript)
        {
            SetAccessoryImage(accessorySetScript.IconPath);
            SetAccessoryNameText(accessorySetScript.IconPath);
        }

        SetAccessoryCount(_count);
    }

    /// <summary>
    /// One held accessory (a material card): its grade, icon, name and level.
    /// </summary>
    public void Init(AccessoryData _data)
    {
        Clear();

        accessoryData = _data;
        // With null data or no accessory script the card stays cleared, and accessorySetScript
        // keeps whatever the previous Init left in it.
        if (null == _data || null == _data.AccessoryScript)
            return;

        accessorySetScript = GameDataSheetManager.GetData<GDS_AccessorySet>(_data.AccessoryScript.AccSet);
        SetGrade(_data.AccessoryScript.AccGrade, _data.AccessoryScript.AccSet);
        SetAccessoryImage(_data.AccessoryScript.IconPath);
        SetAccessoryNameTextList(_data.AccessoryScript.InName);
        SetAccessoryCount(0);
        SetEnhanceLevel(_data.enchantLevel);
        // IsCheck shows the select overlay, e.g. for an accessory already picked.
        Select(_data.IsCheck);
    }

    public void SetActiveNewImage(int _set_id)
    {
        UIMgr.SetActive(newImage, AccessoryDataMgr.Instance.IsNewAccessorySet(_set_id));
    }
}
