/*
 * Shows one accessory icon slot: icon, grade with its set, level label and name, plus check,
 * line-effect, "new" and gray overlays that callers switch. The Init overloads take a game-data
 * script with a background path, a script with an enchant level, held AccessoryData, or an
 * accessory id with ability info. Each runs Clear first, directly or through another Init, so a
 * reused slot drops the previous accessory. The public properties record what the slot shows so
 * that handlers can read it back. Every widget is optional: each setter checks its reference
 * first.
 */
using UnityEngine;
using GDS_ClientDefine;

public class AccessorySlotUI : MonoBehaviour
{
    public UIAssetIcon              accessoryBGImage;
    public ActorGradeUI             gradeUI;
    public LocalizeString           nameText;
    public LocalizeString           levelText;
    public GameObject               checkObject;
    public GameObject               lineEffectObject;
    public GameObject               newImageObject;

    GrayUI                          _grayUI                 = null;

    public AccessoryData            accessoryData           { get; set; }
    public GDS_Accessory            accessoryScript         { get; set; }
    public AccessoryAbilityInfo     accessoryAbilityInfo    { get; set; }
    public int                      packageID               { get; set; }
    public bool                     isFixedRune             { get; set; }

    public void Init(GDS_Accessory _script, string _bg_path)
    {
        Clear();

        if (null == _script)
            return;

        accessoryScript = _script;

        SetAccessoryImage(_script.IconPath, _bg_path);
        SetGrade(_script.AccGrade, _script.AccSet);
        // Level 0 leaves the level label hidden, as Clear left it.
        SetEnhanceLevel(0);
        SetName(_script.InName, true);
    }

    public void Init(GDS_Accessory _accessory_script, int _enchant_level = 0, int _reward_count = 0)
    {
        Clear();

        if (null == _accessory_script)
            return;

        accessoryScript = _accessory_script;

        SetAccessoryImage(_accessory_script.IconPath, string.Empty);
        SetGrade(_accessory_script.AccGrade, _accessory_script.AccSet);
        // The default level 0 keeps the level label hidden; a positive level shows it.
        SetEnhanceLevel(_enchant_level);
        SetName(_accessory_script.InName);
    }

    public void Init(AccessoryData _data)
    {
        Clear();

        if (null == _data)
        {
            return;
        }

        accessoryData = _data;
        // The data must carry an AccessoryScript, since its fields are read directly below.
        accessoryScript = _data.AccessoryScript;


        SetAccessoryImage(_data.AccessoryScript.IconPath, string.Empty);
        SetGrade(_data.AccessoryScript.AccGrade, accessoryScript.AccSet);
        SetEnhanceLevel(_data.enchantLevel);
        SetName(_data.AccessoryScript.InName);
    }

    /// <summary>
    /// An accessory known by id, with its abilities (a reward).
    /// </summary>
    public void Init(int _accessory_id, int _enchant_level, AccessoryAbilityInfo _abil_info, int _reward_count = 0)
    {
        // An id unknown to game data gives null, which leaves the slot cleared, yet the ability
        // info is stored either way; Clear does not reset accessoryAbilityInfo, so the other Init
        // overloads keep the last value set here.
        Init(GameDataSheetManager.GetData<GDS_Accessory>(_accessory_id), _enchant_level, _reward_count);
        accessoryAbilityInfo = _abil_info;
    }

    public void InitFixedAccessory(int _package_id)
    {
        
    }


    #region Widget Control
    /// <summary>
    /// Only ever shows the label: a level of 0 or below leaves it as it is, which is hidden after
    /// Clear.
    /// </summary>
    private void SetEnhanceLevel(int _enchant_level)
    {
        if (null != levelText &&
            0 < _enchant_level)
        {
            UIMgr.SetActive(levelText.gameObject, true);
            levelText.SetLocaleKey("ui_character_lv", _enchant_level.ToString());
        }
    }

    private void SetGrade(int _grade, int _set = 0)
    {
        if (null != gradeUI)
        {
            // The set id is turned into a set index by Helper_Accessory.FindSetIndex before it
            // reaches the grade widget.
            gradeUI.SetGrade(_grade, Helper_Accessory.FindSetIndex(_set));
        }
    }

    private void SetAccessoryImage(string _icon_path, string _bg_path)
    {
        // The icon path is loaded into accessoryBGImage, the slot's one image widget.
        if (null != accessoryBGImage)
        {
            accessoryBGImage.LoadImage(_icon_path);
        }
    }

    private void SetName(string _name, bool _isRandom = false)
    {
        if (null != nameText)
        {
            nameText.SetLocaleKey(_name);
        }
    }

    /// <summary>
    /// Resets the data, the name and all overlays; SectionClear does the same but keeps the data,
    /// the name and isFixedRune.
    /// </summary>
    public void Clear()
    {
        accessoryData = null;
        accessoryScript = null;
        // Neither Clear nor SectionClear resets accessoryAbilityInfo or packageID.
        isFixedRune = false;

        if (null != accessoryBGImage)
        {
            accessoryBGImage.UnloadImage();
        }

        if (null != nameText)
        {
            // The name is blanked as custom text rather than through a locale key.
            nameText.SetCustomText(string.Empty);
        }

        if (null != levelText)
        {
            levelText.gameObject.SetActive(false);
        }

        if (null != checkObject)
        {
            checkObject.SetActive(false);
        }

        if (null != lineEffectObject)
        {
            lineEffectObject.SetActive(false);
        }

        if(null != newImageObject)
        {
            newImageObject.SetActive(false);
        }

        // Grade 0 with the default set 0 resets the grade widget.
        SetGrade(0);
    }

    public void SectionClear()
    {
        if (null != accessoryBGImage)
        {
            accessoryBGImage.UnloadImage();
        }

        if (null != levelText)
        {
            levelText.gameObject.SetActive(false);
        }

        if (null != checkObject)
        {
            checkObject.SetActive(false);
        }

        if (null != lineEffectObject)
        {
            lineEffectObject.SetActive(false);
        }

        if (null != newImageObject)
        {
            newImageObject.SetActive(false);
        }

        SetGrade(0);
    }

    public void SetActiveCheckImage(bool _active)
    {
        if (null != checkObject)
        {
            UIMgr.SetActive(checkObject, _active);
        }
    }

    public void SetActiveLineEffect(bool _active)
    {
        if (null != lineEffectObject)
        {
            UIMgr.SetActive(lineEffectObject, _active);
        }
    }

    public void SetGrayUI(bool _active)
    {
        // GrayUI is looked up on first use and kept once found; a slot without one looks again on
        // each call and otherwise ignores it.
        if(null == _grayUI)
        {
            _grayUI = GetComponent<GrayUI>();
        }

        if(null != _grayUI)
        {
            _grayUI.SetGrayMaterial(_active);
        }
    }
    #endregion
}
